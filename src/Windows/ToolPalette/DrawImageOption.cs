/*
 * Enumerates image drawing options, each of which is a separate bit.
 */
using System.Windows;
using System.Windows.Interop;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
	public enum DrawImageOption
	{
		Normal = 1,
		Selected = 2,
		Halo = 4,
		Shadow = 8
	}
}
