/*
 * Declares an IUnknown-based COM interface that groups properties into categories. It maps a
 * dispatch ID to a category ID, then gives each category a name and description for a locale ID, a
 * weight, a parent and command buttons.
 */
using System;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
	[ComVisible(true)]
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("EC923215-5A21-11E7-B72E-BC5FF42AC839")]
	public interface IZcPiCategorizeProperties
	{
		void MapPropertyToCategory([In]Int32 dispatchId, out Int32 categoryId);

		void GetCategoryName([In]Int32 categoryId, [In]UInt32 lcid, [MarshalAs(UnmanagedType.BStr)] out String categoryName);

		void GetCategoryDescription([In]Int32 categoryId, [In]UInt32 lcid, [MarshalAs(UnmanagedType.BStr)] out String categoryDescription);

		void GetCategoryWeight([In]Int32 categoryId, out Int32 categoryWeight);

		void GetParentCategory([In]Int32 categoryId, out Int32 parentCategoryId);

		void GetUniqueID([MarshalAs(UnmanagedType.BStr)] out String value);

		/// <summary>
		/// The SAFEARRAY of buttons is marshalled as a VARIANT into an Object.
		/// </summary>
		void GetCommandButtons([In]Int32 categoryId, [MarshalAs(UnmanagedType.Struct)] out Object  commandButtons); // SAFEARRAY is object
	};

}
