/*
 * Declares a COM interface, called through a plain IUnknown vtable under a fixed GUID. It maps a
 * dispatch ID to a category ID and returns each category's per-locale name and description,
 * weight, parent and command buttons, all through out parameters.
 */
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("EC923215-5A21-11E7-B72E-BC5FF42AC839")]
	public interface IAcPiCategorizeProperties
	{
		/// <summary>
		/// Keep these members in this order, because under IUnknown layout each declaration's
		/// position is its vtable slot.
		/// </summary>
		void MapPropertyToCategory(int dispatchId, [Out] out int categoryId);
		void GetCategoryName(int categoryId, uint lcid, [MarshalAs(UnmanagedType.BStr), Out] out string categoryName);
		void GetCategoryDescription(int categoryId, uint lcid, [MarshalAs(UnmanagedType.BStr), Out] out string categoryDescription);
		void GetCategoryWeight(int categoryId, [Out] out int categoryWeight);
		void GetParentCategory(int categoryId, [Out] out int parentCategoryId);
		void GetUniqueID([MarshalAs(UnmanagedType.BStr), Out] out string value);
		void GetCommandButtons(int categoryId, [MarshalAs(UnmanagedType.Struct), Out] out object commandButtons);
	}
}
