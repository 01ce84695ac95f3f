/*
 * Reports the total editing time from the drawing summary of a DBObject's database as an Int32
 * property, read through DwgSummaryCache.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ComponentModel;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Summary description for TotalEditingTimePropertyDescriptor.
	/// </summary>
	internal class DwgTotalEditingTimePropertyDescriptor
		: DwgSummaryPropertyDescriptorBase<DwgTotalEditingTimePropertyDescriptor, Int32>
	{
		public DwgTotalEditingTimePropertyDescriptor()
			: base( "AcDxDwgSummaryDwgTotalEditingTime",
			new Attribute[] {}
			)
		{
		}

		protected override object GetValueInternal( object component )
		{
			DBObject obj = component as DBObject;

			if( null != obj && null != DwgSummaryCache.GetInfo( obj.Database ) )
			{
				// Convert.ToInt32 brings the cached value to the declared Int32; a numeric value
				// outside the Int32 range makes it throw OverflowException.
				return Convert.ToInt32( DwgSummaryCache.GetInfo( obj.Database ).DwgTotalEditingTime );
			}

			return null;
		}
	}
}
