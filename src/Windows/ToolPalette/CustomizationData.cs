/*
 * Declares DropPointHandler, a delegate that receives one Point3d and returns nothing.
 */
using System.Windows.Interop;

using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;

using System.Windows;
using System.Xml.Schema;

using EvnoTec.ZaldeLix.Colors;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
	public delegate void DropPointHandler(Point3d point);
}
