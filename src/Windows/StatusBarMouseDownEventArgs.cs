/*
 * Carries one status-bar mouse press to MouseDown handlers: its button, double-click flag and
 * coordinates, all fixed at construction.
 */
namespace EvnoTec.ZaldeLix.Windows {

using System;
using System.Windows.Forms;

public sealed class StatusBarMouseDownEventArgs : EventArgs {
	private MouseButtons m_MBbutton;
	private bool m_Bdoubleclick;
	private Int32 m_Ix;
	private Int32 m_Iy;

	/// <summary>
	/// Only code in this assembly builds these, and the double-click flag is marshalled as a
	/// one-byte boolean.
	/// </summary>
	internal StatusBarMouseDownEventArgs([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool doubleclick, int x, int y, MouseButtons button) {
		m_Bdoubleclick = doubleclick;
		m_Ix = x;
		m_Iy = y;
		m_MBbutton = button;
	}

	public MouseButtons Button {
		get {
			return m_MBbutton;
		}
	}

	public bool DoubleClick {
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		get {
			return m_Bdoubleclick;
		}
	}

	public int X {
		get {
			return m_Ix;
		}
	}

	public int Y {
		get {
			return m_Iy;
		}
	}
}
}
