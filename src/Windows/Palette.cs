using System;
using System.Windows;
using System.Windows.Controls;

using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Colors;

using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;

using EvnoTec.ZaldeLix.Windows.Data;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.Windows
{
	// Summary:
	//     Specifies the state change reported for a palette.
	[Flags]
	public enum StateEventIndex
	{
		// Summary:
		//     State of palette hide.
		Hide = 0x0000,

		// Summary:
		//     State of palette show.
		Show = 0x0001,

		// Summary:
		//     State of palette theme change.
		ThemeChange = 0x0004
	}

	// Summary:
	//     Define tool tip image.
	public enum IconType
	{
		// Summary:
		//     None.
		None = 0X0000,
		// Summary:
		//     Information.
		Information = 0X0001,
		// Summary:
		//     Critical.
		Critical = 0X0002,
		// Summary:
		//     Warning.
		Warning = 0X0003
	}
}
