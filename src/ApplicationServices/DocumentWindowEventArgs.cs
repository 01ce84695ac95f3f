/*
 * Event argument types that each carry the DocumentWindow an event concerns. The activated args
 * also carry an MDI frame window handle that can be set after construction. The docked, floated
 * and to-be-docked args share one base class.
 */
using System;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;
using System.Windows.Forms;

using EvnoTec.ZaldeLix.Windows;


namespace EvnoTec.ZaldeLix.ApplicationServices
{
	public class DocumentWindowActivatedEventArgs : EventArgs
	{
		DocumentWindow m_docWindow;
		IntPtr m_hWnd;

		internal DocumentWindowActivatedEventArgs(DocumentWindow docWindow)
		{
			m_docWindow = docWindow;
			// Starts as a zero handle until MDIFrameHwnd is assigned.
			m_hWnd = new IntPtr(0L);
		}

		public DocumentWindow DocumentWindow
		{
			get
			{
				return m_docWindow;
			}
		}

		/// <summary>
		/// Unlike DocumentWindow, which is fixed at construction, this handle can be read and
		/// written.
		/// </summary>
		public IntPtr MDIFrameHwnd
		{
			get
			{
				return m_hWnd;
			}
			set
			{
				m_hWnd = value;
			}
		}
	}

	public class DocumentWindowFloatedOrDockedEventArgs : EventArgs
	{
		DocumentWindow m_docWindow;

		internal DocumentWindowFloatedOrDockedEventArgs(DocumentWindow docWindow)
		{
			m_docWindow = docWindow;
		}

		public DocumentWindow DocumentWindow
		{
			get
			{
				return m_docWindow;
			}
		}
	}

	/// <summary>
	/// Adds nothing to its base, so only the type tells it apart from the floated and to-be-docked
	/// args.
	/// </summary>
	public class DocumentWindowDockedEventArgs : DocumentWindowFloatedOrDockedEventArgs
	{
		internal DocumentWindowDockedEventArgs(DocumentWindow docWindow)
			: base(docWindow)
		{
		}
	}

	public class DocumentWindowFloatedEventArgs : DocumentWindowFloatedOrDockedEventArgs
	{
		internal DocumentWindowFloatedEventArgs(DocumentWindow docWindow)
			: base(docWindow)
		{
		}
	}

	public class DocumentWindowToBeDockedEventArgs : DocumentWindowFloatedOrDockedEventArgs
	{
		internal DocumentWindowToBeDockedEventArgs(DocumentWindow docWindow)
			: base(docWindow)
		{
		}
	}

	public class DocumentWindowSizeChangedEventArgs : EventArgs
	{
		DocumentWindow m_docWindow;

		internal DocumentWindowSizeChangedEventArgs(DocumentWindow docWindow)
		{
			m_docWindow = docWindow;
		}

		public DocumentWindow DocumentWindow
		{
			get
			{
				return m_docWindow;
			}
		}
	}
}
