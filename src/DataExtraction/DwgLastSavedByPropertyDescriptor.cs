/*
 * Reports who last saved the drawing, from the summary of a DBObject's database, as a string
 * property read through the shared DwgSummaryCache lookup.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ComponentModel;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Summary description for LastSavedByPropertyDescriptor.
	/// </summary>
	internal class DwgLastSavedByPropertyDescriptor
		: DwgSummaryPropertyDescriptorBase<DwgLastSavedByPropertyDescriptor, string>
	{
		public DwgLastSavedByPropertyDescriptor()
			: base( "AcDxDwgSummaryDwgLastSavedBy",
			new Attribute[] {}
			)
		{
		}

		protected override object GetValueInternal( object component )
		{
			DBObject obj = component as DBObject;

			// A component that isn't a DBObject, or whose database has no cached summary, yields
			// null.
			if( null != obj && null != DwgSummaryCache.GetInfo( obj.Database ) )
			{
				return DwgSummaryCache.GetInfo( obj.Database ).DwgLastSavedBy;
			}

			return null;
		}
	}
}
