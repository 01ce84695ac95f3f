/*
 * Reports the file size recorded in the drawing summary of a DBObject's database as an Int32
 * property, read through DwgSummaryCache.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ComponentModel;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Summary description for SizePropertyDescriptor.
	/// </summary>
	internal class DwgSizePropertyDescriptor
		: DwgSummaryPropertyDescriptorBase<DwgSizePropertyDescriptor, Int32>
	{
		public DwgSizePropertyDescriptor()
			: base( "AcDxDwgSummaryDwgSize",
			new Attribute[] {}
			)
		{
		}

		protected override object GetValueInternal( object component )
		{
			DBObject obj = component as DBObject;

			// The size is returned boxed, and null stands for a missing DBObject or summary.
			if( null != obj && null != DwgSummaryCache.GetInfo( obj.Database ) )
			{
				return DwgSummaryCache.GetInfo( obj.Database ).Filesize;
			}

			return null;
		}
	}
}
