/*
 * Reports the revision number stored in the drawing summary of a DBObject's database as a string
 * property, read through the shared DwgSummaryCache lookup.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ComponentModel;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Summary description for RevisionNumberPropertyDescriptor.
	/// </summary>
	internal class DwgRevisionNumberPropertyDescriptor
		: DwgSummaryPropertyDescriptorBase<DwgRevisionNumberPropertyDescriptor, string>
	{
		public DwgRevisionNumberPropertyDescriptor()
			: base( "AcDxDwgSummaryDwgRevisionNumber",
			new Attribute[] {}
			)
		{
		}

		protected override object GetValueInternal( object component )
		{
			DBObject obj = component as DBObject;

			// A component that isn't a DBObject, or whose database has no cached summary, yields
			// null rather than a value.
			if( null != obj && null != DwgSummaryCache.GetInfo( obj.Database ) )
			{
				return DwgSummaryCache.GetInfo( obj.Database ).DwgRevisionNumber;
			}

			return null;
		}
	}
}
