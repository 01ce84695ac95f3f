/*
 * COM interface under a fixed GUID whose CreateTool result is marshalled as an IUnknown pointer.
 */
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("EC9230FD-5A21-11E7-B72E-BC5FF42AC839")]
	public interface IAcadStockTool
	{
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object CreateTool();
	}
}
