/*
 * Declares the delegate for palette-set title-bar location change events.
 */
using System;

namespace EvnoTec.ZaldeLix.Windows
{
	public delegate void PaletteSetTitleBarLocationChangeEventHandler(Object sender, EventArgs e);
}
