/*
 * Declares status-bar delegates for mouse-down and for the closing of a tray bubble window, plus
 * the enum of reasons a bubble window closed.
 */
using System;

using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Colors;

using EvnoTec.ZaldeLix.Windows;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.Windows
{
	public delegate void StatusBarMouseDownEventHandler(Object sender, StatusBarMouseDownEventArgs e);

	public enum TrayItemBubbleWindowCloseReason
	{
		FailedToCreate = 0,
		NoIcons = 1,
		NoNotifications = 2,
		ClosedByUser = 3,
		TimedOut = 4,
		HyperlinkClicked = 5,
		/// <summary>
		/// Value 6 is not assigned, so DocumentDeactivated is 7 rather than following on from
		/// HyperlinkClicked.
		/// </summary>
		DocumentDeactivated = 7
	}

	public delegate void TrayItemBubbleWindowClosedEventHandler(Object sender, TrayItemBubbleWindowClosedEventArgs e);
}
