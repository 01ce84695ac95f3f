/*
 * Hosts a WPF toolbar in a child window of the CAD main window and passes host notifications on to
 * it. The host calls InvokeToolbarMoveEvent and InvokeToolbarResizeEvent, and each forwards to a
 * delegate that the toolbar side assigns. A width that arrives before the resize delegate is set
 * is kept in mInitWidth instead. Visible shows or hides the child window, and clearing KeepFocus
 * hands focus back to the main window.
 */
using EvnoTec.ZaldeLix;
using EvnoTec.ZaldeLix.Runtime;
using Microsoft.VisualC.MFC;
using System.Windows.Interop;
using EvnoTec.ZaldeLix.ApplicationServices;
namespace EvnoTec.ZaldeLix.Windows
{
	public unsafe partial class InfoCenter 
	{
		/// <summary>
		/// Holds the last width reported while no resize delegate was set, and stays 0 until such a
		/// report. A toolbar that assigns its delegate later can read it here.
		/// </summary>
		public int mInitWidth = 0;
		public delegate void InfoToolbarMoveDelegate();
		public delegate void InfoToolbarResizeTo(int width);

		public InfoToolbarMoveDelegate m_pToolbarMoveDelegate = null;
		public InfoToolbarResizeTo m_pToolbarResizeDelegate = null;

		public void InfoToolbarSizeChanged(bool bExpand) 
		{
		}

		public void InvokeToolbarMoveEvent()
		{
			if (null != m_pToolbarMoveDelegate)
			{
				m_pToolbarMoveDelegate();
			}
		}

		/// <summary>
		/// For example, a resize to 800 before m_pToolbarResizeDelegate is assigned stores 800 in
		/// mInitWidth and calls nothing. Once the delegate is assigned, widths go only to it, and
		/// mInitWidth keeps its last value.
		/// </summary>
		public void InvokeToolbarResizeEvent(int width)
		{
			if (null != m_pToolbarResizeDelegate)
			{
				m_pToolbarResizeDelegate(width);
			}
			else
			{
				mInitWidth = width;
			}
		}

		public HwndSource Host 
		{
			get 
			{
				return this.mInfoCenterHost;
			}
		}

		public bool KeepFocus
		{
			get
			{
				return this.m_bKeepFocus;
			}

			set
			{
				this.m_bKeepFocus = value;
				// Clearing the flag enables the main window if it is disabled and gives it focus.
				// Setting it to true only records the value.
				if (!value)
				{
					HWND__* hWND__ = zdsw_zcadMainWnd();
					if (IsWindowEnabled(hWND__) == 0)
					{
						EnableWindow(hWND__, 1);
						SetFocus(hWND__);
					}
				}
			}
		}

		public bool Visible
		{
			get
			{
				return this.m_bVisible;
			}
			set
			{
				HWND__* hWnd = null;
				if (null != this.mInfoCenterHost)
				{
					hWnd = (HWND__*)this.mInfoCenterHost.Handle.ToPointer();
					// ShowWindow is called only when the value changes, with 1 to show the window
					// and 0 to hide it. If there is no host window, the new value is not recorded.
					if (this.m_bVisible != value)
					{
						this.m_bVisible = value;
						if (value)
						{
							ShowWindow(hWnd, 1);
						}
						else
						{
							ShowWindow(hWnd, 0);
						}
					}
				}
			}
		}

		private const int WS_CHILD = 0x40000000;
		private const int WS_CLIPCHILDREN = 0x02000000;

		/// <summary>
		/// Hosts the info-center toolbar in a child window of the CAD's main window, hidden until
		/// Visible is set. The host reports the main window's moves and widths to the toolbar
		/// through InvokeToolbarMoveEvent and InvokeToolbarResizeEvent.
		/// </summary>
		public InfoCenter(System.Windows.Media.Visual toolbar)
		{
			HwndSourceParameters parameters = new HwndSourceParameters("InfoCenter");
			parameters.ParentWindow = new System.IntPtr(zdsw_zcadMainWnd());
			// WS_VISIBLE is not in the style, so the child starts hidden, which matches m_bVisible
			// starting as false.
			parameters.WindowStyle = WS_CHILD | WS_CLIPCHILDREN;
			this.mInfoCenterHost = new HwndSource(parameters);
			this.mInfoCenterHost.RootVisual = toolbar;
			Module1.zcedRegisterInfoCenter(this);
		}

		/// <summary>
		/// Each of these static helpers calls the host function of the same name and returns its
		/// int or handle result unchanged.
		/// </summary>
		private static HWND__* zdsw_zcadMainWnd()
		{
			return Module1.zdsw_zcadMainWnd();
		}

		private static int IsWindowEnabled(HWND__* hWnd)
		{
			return Module1.IsWindowEnabled(hWnd);
		}

		private static int EnableWindow(HWND__* hWnd, int enable)
		{
			return Module1.EnableWindow(hWnd, enable);
		}

		private static int SetFocus(HWND__* hWnd)
		{
			return Module1.SetFocus(hWnd);
		}

		private static int ShowWindow(HWND__* hWnd, int command)
		{
			return Module1.ShowWindow(hWnd, command);
		}

		private HwndSource mInfoCenterHost = null;
		private bool m_bVisible = false;
		private bool m_bKeepFocus = false;
	}
}
