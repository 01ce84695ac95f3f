/*
 * Declares delegates for document-window loaded and updated events, and for the info-toolbar move
 * and resize-to-width callbacks.
 */
using System;

namespace EvnoTec.ZaldeLix.Windows
{
	public delegate void DocumentWindowLoadedEventHandler(Object sender, EventArgs e);

	public delegate void DocumentWindowUpdatedEventHandler(Object sender, EventArgs e);

	public delegate void InfoToolbarMoveDelegate();

	public delegate void InfoToolbarResizeTo(int width);
}
