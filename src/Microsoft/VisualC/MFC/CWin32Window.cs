/*
 * Presents a native window handle as a Windows Forms IWin32Window, returning it unchanged from
 * Handle.
 */
using System;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.Runtime;

namespace Microsoft.VisualC.MFC
{
	public unsafe class CWin32Window : IWin32Window
	{
		private HWND__* m_hWnd;
		public CWin32Window(HWND__* hWnd)
		{
			m_hWnd = hWnd;
		}

		public virtual IntPtr Handle
		{
			get
			{
				return new IntPtr(m_hWnd);
			}
		}
	}
}
