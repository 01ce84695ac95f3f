/*
 * Declares an IUnknown-based COM interface that reports, for each dispatch ID, a property's
 * display name, whether it is editable, and whether it is shown.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
	[ComVisible(true)]
	[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("021BEBDB-F94D-43D7-8D4B-E78B30158B43")]
	public interface IOPMPropertyExtension
	{
		void GetDisplayName([In]Int32 dispatchId, [MarshalAs(UnmanagedType.BStr)] out String propertyName);

		/// <summary>
		/// Editable and ShowProperty return Int32 values through out parameters rather than bools.
		/// </summary>
		void Editable([In]Int32 dispatchId, out Int32 value);

		void ShowProperty([In]Int32 dispatchId, out Int32 show);
	};

}
