/*
 * Reports the write time from the drawing summary of a DBObject's database as a DateTime property,
 * read through DwgSummaryCache.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ComponentModel;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	// Summary description for ModifiedPropertyDescriptor.
	internal class DwgModifiedPropertyDescriptor
		: DwgSummaryPropertyDescriptorBase<DwgModifiedPropertyDescriptor, DateTime>
	{
		public DwgModifiedPropertyDescriptor()
			: base( "AcDxDwgSummaryDwgModified",
			new Attribute[] {}
			)
		{
		}

		protected override object GetValueInternal( object component )
		{
			DBObject obj = component as DBObject;

			// The DateTime is returned boxed, and null stands for a missing DBObject or summary.
			if( null != obj && null != DwgSummaryCache.GetInfo( obj.Database ) )
			{
				return DwgSummaryCache.GetInfo( obj.Database ).WriteTime;
			}

			return null;
		}
	}
}
