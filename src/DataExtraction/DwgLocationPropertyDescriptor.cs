/*
 * Reports the directory recorded in the drawing summary of a DBObject's database as a string
 * property, read through the shared DwgSummaryCache lookup.
 */
using System;
using EvnoTec.ZaldeLix.ComponentModel;
using EvnoTec.ZaldeLix.DatabaseServices;


namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Summary description for LocationPropertyDescriptor.
	/// </summary>
	internal class DwgLocationPropertyDescriptor
		: DwgSummaryPropertyDescriptorBase<DwgLocationPropertyDescriptor, string>
	{
		public DwgLocationPropertyDescriptor()
			: base( "AcDxDwgSummaryDwgLocation",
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
				return DwgSummaryCache.GetInfo( obj.Database ).Directory;
			}

			return null;
		}
	}
}
