using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using EvnoTec.ZaldeLix.GraphicsInterface;

using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Colors;

using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.ApplicationServices;


namespace EvnoTec.ZaldeLix.Windows
{
	/// <summary>
	/// All palette handlers take Object sender plus an event-specific args type, except destroy,
	/// which takes plain EventArgs.
	/// </summary>
	public delegate void PaletteActivatedEventHandler(Object sender, PaletteActivatedEventArgs e);	

	public delegate void PaletteAddContextMenuEventHandler(Object sender, PaletteAddContextMenuEventArgs e);

	public delegate void PaletteEnterSizeMoveEventHandler(Object sender, PaletteEnterSizeMoveEventArgs e);

	public delegate void PalettePersistEventHandler(Object sender, PalettePersistEventArgs e);

	public delegate void PaletteSetShowDockBarEventHandler(Object sender, PaletteShowDockBarEventArgs e);

	public delegate void PaletteSetSizeEventHandler(Object sender, PaletteSetSizeEventArgs e);

	public delegate void PaletteSetStateEventHandler(Object sender, PaletteSetStateEventArgs e);

	public delegate void PaletteSetFocusedEventHandler(Object sender, PaletteSetFocusedEventArgs e);

	public delegate void PaletteSetMoveEventHandler(Object sender, PaletteSetMoveEventArgs e);

	public delegate void PaletteSetHelpEventHandler(Object sender, PaletteSetHelpEventArgs e);

	public delegate void PaletteSetDestroyEventHandler(Object sender, EventArgs e);

	/// <summary>
	/// Each style is one bit with no member for 0. Bits 0x0001, 0x0100, 0x2000 and 0x4000 are
	/// unused here. For example, ShowCloseButton | ShowAutoHideButton = 0x8 | 0x2 = 0x0A.
	/// </summary>
	[Flags] // In AcPaletteSet.h
	public enum PaletteSetStyles
	{
		ShowAutoHideButton = 0x0002,
		ShowPropertiesMenu = 0x0004,
		ShowCloseButton = 0x0008,
		NameEditable = 0x0010,
		Snappable = 0x0020,
		ShowTabForSingle = 0x0040,
		UsePaletteNameAsTitleForSingle = 0x0080,
		SingleRowDock = 0x0200,
		Notify = 0x0400,
		SingleRowNoVertResize = 0x0800,
		SingleColDock = 0x1000,
		NoTitleBar = 0x8000,
		PauseAutoRollupForChildModalDialog = 0x010000
	}

	// Summary:
	//     Specifies the sides a palette set can dock to.
	[Flags]
	public enum DockSides
	{
		// Summary:
		//     None.
		None = 0x0000,
		// Summary:
		//     Dock to left.
		Left = 0x1000,
		// Summary:
		//     Dock to top.
		Top = 0x2000,
		// Summary:
		//     Dock to right.
		Right = 0x4000,
		// Summary:
		//     Dock to bottom.
		Bottom = 0x8000
	}

	// Summary:
	//     Specifies the side the Floating Frame can dock to in the Palette Set.
	[Flags]
	public enum DockSidesInFloatingFrame
	{
		// Summary:
		//     None.
		None  = 0x0000,
		// Summary:
		//     Dock to left.
		Left  = 0x1000,
		// Summary:
		//     Dock to top.
		Top   = 0x2000,
		// Summary:
		//     Dock to right.
		Right = 0x4000,
		// Summary:
		//     Dock to bottom.
		Bottom= 0x8000
	}

	// Summary:
	//     Specifies and xctive ture identifiers of a docked NNEs.
	public enum DefaultPane
	{
		// Summary:
		//     The Mode indicator.
		ModeMacro = 0,
		//
		// Summary:
		//     The cursor coordinate.
		CursorCoordinates = 1,
		//
		// Summary:
		//     The Snap indicator.
		Snap = 2,
		//
		// Summary:
		//     The Grid indicator.
		Grid = 3,
		//
		// Summary:
		//     The Ortho indicator.
		Ortho = 4,
		//
		// Summary:
		//     The Polar indicator.
		Polar = 5,
		//
		// Summary:
		//     The dynamic input.
		DynamicInput = 18,
		//
		// Summary:
		//     The object snap.
		ObjectSnap = 11,
		//
		// Summary:
		//     The object track.
		ObjectTrack = 6,
		//
		// Summary:
		//     The line weight.
		LineWeight = 7,
		//
		// Summary:
		//     The spacer.
		Spacer = 14,
		//
		// Summary:
		//     The maximize perious viewport..
		ViewportMaximizePrevious = 15,
		//
		// Summary:
		//     The maximize viweport.
		ViewportMaximize = 16,
		//
		// Summary:
		//     The maximize next viewport.
		ViewportMaximizeNext = 17,
		//
		// Summary:
		//     The paper/model display.
		PaperModel = 8,
		//
		// Summary:
		//     The paper display.
		Paper = 9,
		//
		// Summary:
		//     The model display.
		Model = 10,
		//
		// Summary:
		//     The element in the pane status bar is not docked, it’s floated.
		Float = 12,
		//
		// Summary:
		//     The table..
		Table = 13,
		//
		// Summary:
		//     The dynamic user coordinates.
		DynamicUcs = 19,
		//
		// Summary:
		//     Show the layout and model icon.
		LayoutModelIcons = 20,
		//
		// Summary:
		//     Show the model icon alone.
		ModelIcon = 21,
		//
		// Summary:
		//     Show the layout icon alone.
		LayoutIcon = 22,
		//
		// Summary:
		//     Show the layout more icon.
		LayoutMoreIcon = 23,
		//
		// Summary:
		//     Select all the elements.
		All = 24
	}

	// Summary:
	//     Enumerates the index values for the non-NNEs on the modeless window.
	[Flags]
	public enum PaneStyles  // just duplicate the enum from PaneItem
	{
		/// <summary>
		/// Each style is one bit (1 to 32), so styles combine with OR. For example, Stretch |
		/// Command = 4 | 16 = 20.
		/// </summary>
		NoBorders = 1,
		PopOut = 2,
		Stretch = 4,
		Normal = 8,
		Command = 16,
		PopUp = 32
	}

	// Summary:
	//     Specifies the dock location of a palette set's titlebar.
	public enum PaletteSetTitleBarLocation
	{
		// Summary:
		//     Indicates that the titlebar should be placed on the left.
		Left  = 0,
		// Summary:
		//     Indicates that the titlebar should be placed on the right.
		Right = 1
	}


}
