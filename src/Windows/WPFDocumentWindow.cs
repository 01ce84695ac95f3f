using System;

namespace EvnoTec.ZaldeLix.Windows
{
    /// <summary>
    /// The base class for all wpf document window. Provides virtual
    /// callbacks for derived controls to respond to. 
    /// </summary>
    /// <code>
    /// [ImplDocumentWindow( "ImpTestDialog", "EvnoTec.ZaldeLix.2010.US" )]
    ///	public sealed class DocWndImpOne : WPFDocumentWindow 
    ///	{
    ///		public ImpPaletteWindow() : base()
    ///		{
    ///			SetDocument( new ImpTestDialog("Hello World") );
    ///		}
    ///
    ///		protected override void OnDocumentActivation( EventArgs e )
    ///		{
    ///           ZaldeLix.ApplicationServices.Application.ShowAlertDialog("DocWndImpOne.OnDocumentActivation");
    ///		}
    ///
    ///		protected override void OnPaneSizeChanged( EventArgs e)
    ///		{
    ///            Size size = PaneSize;
    ///			ZaldeLix.ApplicationServices.Application.ShowAlertDialog(String.Format("DocWndImpOne.OnPaneSizeChanged - ({0}, {1}) ==> ({2}, {3})", 
    ///                                                                  e.Size.Width, e.Size.Height, size.Width, size.Height});
    ///		}
    ///
    ///		protected override void OnStateChange( EventArgs e )
    ///		{
    ///		    ZaldeLix.ApplicationServices.Application.ShowAlertDialog("DocWndImpThree.OnStateChange");
    ///		}
    ///	}
    /// </code>
    public class WPFDocumentWindow : DocumentWindow
    {
        private System.Windows.Media.Visual m_wpfVisual;
        private System.Object m_document;

        /// <summary>
        /// Whatever object is stored here is what GetDocumentInternal returns; null is accepted.
        /// </summary>
        protected void SetDocument(Object document)
        {
            m_document = document;
            m_wpfVisual = document as System.Windows.Media.Visual;
        }

        /// <summary>
        /// The document when it is a WPF visual: the content the host shows in the window.
        /// </summary>
        internal System.Windows.Media.Visual Visual
        {
            get
            {
                return m_wpfVisual;
            }
        }

        protected override Object GetDocumentInternal()
        {
            return m_document;
        }

        /// <summary>
        /// These hooks do nothing by default; derived windows override only the ones they need.
        /// </summary>
        protected internal virtual void OnActivate()
        {
        }

        protected internal virtual void OnCreate()
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        protected internal virtual void OnLoad()
        {
        }


    }
}
