/*
 * Describes one named custom entry of the drawing summary as a string property of DBObject, named
 * "CustomProperty." plus that name. Construction registers the descriptor with the DBObject entry
 * of the TypeManager singleton when both exist, so creating an instance is enough to make it known
 * there. Values are read on each call from the summary cache of the object's database.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ComponentModel;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	using EvnoTec.ZaldeLix.Runtime;
	using EvnoTec.ZaldeLix.Internal;

	/// <summary>
	/// Summary description for CustomPropertyDescriptor.
	/// </summary>
	internal class DwgCustomPropertyDescriptor
		: PropertyDescriptorBase<DBObject, string>
	{
		private String m_propName;
		private string kKey;

		public DwgCustomPropertyDescriptor( string propName,
			Attribute [] att)
			: base("CustomProperty." + propName, att)
		{
			m_propName = propName;
			TypeManager tm = TypeManager.Instance;

			if ( tm != null && tm[typeof(DBObject)] != null )
				tm[typeof(DBObject)].AddProperty( this );
		}

		public DwgCustomPropertyDescriptor( string propName)
			:this( propName, new Attribute [] {} )
		{
		}

		public override object GetValue(object component)
		{
			DBObject obj = component as DBObject;
			// A null component, a non-DBObject or an object without a database returns null before
			// the cache is consulted.
			if( null == obj || null == obj.Database )
			{
				return null;
			}
			else
			{
				return DwgSummaryCache.GetInfo(obj.Database).GetCustomProperty(m_propName);
			}
		}

		public override void SetValue(object component, object value)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		public override string DisplayName
		{
			get
			{
				// The bare custom name, without the "CustomProperty." prefix used for the
				// descriptor's name.
				return m_propName;
			}
		}

		public override string Category
		{
			get
			{
				return LocalResources.GetString("Drawing.Category");
			}
		}
	}
}
