/*
 * Enumerates which palette element a context menu is for, with ContextNone as -1.
 */
using System.Windows;

using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
	public enum ContextMenuMode
	{
		ContextNone = -1,
		ContextMenuPaletteTool = 0,
		/// <summary>
		/// The later members count up from 0, so ContextMenuPaletteSetOptionButton is 5.
		/// </summary>
		ContextMenuEditorImage,
		ContextMenuPaletteBackground,
		ContextMenuPaletteSetTab,
		ContextMenuPaletteSetCaption,
		ContextMenuPaletteSetOptionButton
	}
}
