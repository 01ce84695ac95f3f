using System;
using System.Collections.Generic;

using EvnoTec.ZaldeLix.Runtime;
using System.Runtime;
using System.Drawing.Design;
using System.Windows.Threading;
using System.Windows;

namespace EvnoTec.ZaldeLix.Windows
{
    /// <summary>
    /// The class describes the event arguments for balloon window closed event.
    /// </summary>
    public sealed class TrayItemBubbleWindowClosedEventArgs : System.EventArgs
    {
        internal TrayItemBubbleWindowClosedEventArgs(TrayItemBubbleWindowCloseReason closereason)
        {
            m_closereason = closereason;
        }

        public TrayItemBubbleWindowCloseReason CloseReason { get { return m_closereason; } }

        private TrayItemBubbleWindowCloseReason m_closereason;
    }

    /// <summary>
    /// The class implements Balloon window of Tray item with some extra functions.
    /// </summary>
    [Wrapper("ZcTrayItemBubbleWindowControl")]
    public sealed class TrayItemBubbleWindow : DisposableWrapper
    {
        private TrayItemBubbleWindowClosedEventHandler m_pClosedEvent;

        /// <summary>
        /// A new bubble window of the host, shown by TrayItem.ShowBubbleWindow.
        /// </summary>
        public unsafe TrayItemBubbleWindow()
            : base(new IntPtr(Module1.ZcTrayItemBubbleWindowControl_Create()), true)
        {
            this.GetImpObj()->SetManagedWindow(this);
        }

        /// <summary>
        /// Gets or sets the title of the bubble window.
        /// </summary>
        public unsafe string Title
        {
            get { return this.GetImpObj()->GetTitle(); }
            set { this.GetImpObj()->SetTitle(value); }
        }

        /// <summary>
        /// Gets or sets the text of the bubble window.
        /// </summary>
        public unsafe string Text
        {
            get { return this.GetImpObj()->GetText(); }
            set { this.GetImpObj()->SetText(value); }
        }

        /// <summary>
        /// Gets or sets the second line of text of the bubble window.
        /// </summary>
        public unsafe string Text2
        {
            get { return this.GetImpObj()->GetText2(); }
            set { this.GetImpObj()->SetText2(value); }
        }

        /// <summary>
        /// Gets or sets the text the hyperlink shows.
        /// </summary>
        public unsafe string HyperText
        {
            get { return this.GetImpObj()->GetHyperText(); }
            set { this.GetImpObj()->SetHyperText(value); }
        }

        /// <summary>
        /// Gets or sets the address of the hyperlink. Clicking it closes the window with
        /// HyperlinkClicked.
        /// </summary>
        public unsafe string HyperLink
        {
            get { return this.GetImpObj()->GetHyperLink(); }
            set { this.GetImpObj()->SetHyperLink(value); }
        }

        /// <summary>
        /// Designate callback function to be called when a TrayItemBalloonClosedEvent occurs.
        /// </summary>
        public event TrayItemBubbleWindowClosedEventHandler Closed
        {
            add
            {
                // Subscription is not synchronized; add and remove from different threads can
                // race.
                m_pClosedEvent = (TrayItemBubbleWindowClosedEventHandler)Delegate.Combine(m_pClosedEvent, value);
            }
            remove
            {
                m_pClosedEvent = (TrayItemBubbleWindowClosedEventHandler)Delegate.Remove(m_pClosedEvent, value);
            }
        }

        /// <summary>
        /// Gets or sets the type of BalloonWindow's icon
        /// </summary>
        public unsafe IconType IconType
        {
            get
            {
                // Treats the first int of the native control as the icon type, so it depends on
                // the native object's memory layout.
                return (IconType)((int*)this.GetImpObj())[0];
            }
            set
            {
                ((int*)this.GetImpObj())[0] = (int)value;
            }
        }

        #region Private Methods
        /// <summary>
        /// Closes the native balloon before deleting the control, so the window is gone before its
        /// owner is freed.
        /// </summary>
        protected sealed override unsafe void DeleteUnmanagedObject()
        {
            ZcTrayItemBubbleWindowControl* owner = GetImpObj();
            // A null pointer means there is nothing to release; deletion is skipped.
            if (owner != null)
            {
                owner->destroyBalloon();
                ZdWindows.ZcTrayItemBubbleWindowControl.delete(owner);
            }
        }

        internal void FireClosed(TrayItemBubbleWindowClosedEventArgs e)
        {
            // The delegate is read once, so a handler removed after the null check may still be
            // called.
            if (m_pClosedEvent != null)
            {
                m_pClosedEvent(this, e);
            }
        }

        internal unsafe new ZcTrayItemBubbleWindowControl* GetImpObj()
        {
            return (ZcTrayItemBubbleWindowControl*)this.UnmanagedObject.ToPointer();
        }
        #endregion
    }
}
