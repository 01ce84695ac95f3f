/*
 * Reports the creation time from the drawing summary of a DBObject's database as a DateTime
 * property, read through the shared DwgSummaryCache lookup.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ComponentModel;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Summary description for CreatedPropertyDescriptor.
	/// </summary>
	internal class DwgCreatedPropertyDescriptor
		: DwgSummaryPropertyDescriptorBase<DwgCreatedPropertyDescriptor, DateTime>
	{
		public DwgCreatedPropertyDescriptor()
			: base( "AcDxDwgSummaryDwgCreated",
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
				return DwgSummaryCache.GetInfo( obj.Database ).CreationTime;
			}

			return null;
		}
	}
}
