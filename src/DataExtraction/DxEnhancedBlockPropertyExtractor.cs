/*
 * Finds the visible dynamic block properties of a block reference. InitExtract must run first: it
 * fills m_props with those properties keyed by global name. GetDxPropertyNames reads back those
 * keys, and DoneExtract drops them. m_props is not serialized and GetObjectData writes nothing, so
 * a deserialized extractor starts with no properties.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	[Serializable]
	class DxEnhancedBlockPropertyExtractor : IDxPropertyExtractor, ISerializable
	{
		[NonSerialized]
		private System.Collections.Hashtable m_props;

		public DxEnhancedBlockPropertyExtractor()
		{}

		protected DxEnhancedBlockPropertyExtractor(SerializationInfo info, StreamingContext context)
		{}

		public virtual void DoneExtract()
		{
			m_props = null;
		}

		/// <summary>
		/// Returns all the available properties.
		/// </summary>
		public virtual string[] GetDxPropertyNames()
		{
			// Null before any successful InitExtract and after DoneExtract.
			if (null == m_props)
				return null;

			int tmp_num = m_props.Count;

			// Array length equals the property count; names follow the Hashtable's enumeration
			// order, not the block's order.
			string[] tmp_ret = new string[tmp_num];

			int tmp_k = 0;
			System.Collections.IDictionaryEnumerator enumerator = m_props.GetEnumerator();
			while (enumerator.MoveNext())
			{
				DictionaryEntry kvp = (DictionaryEntry)enumerator.Current;
 
 				tmp_ret[tmp_k] = kvp.Key as string;

				++tmp_k;
			}
 
 			return tmp_ret;
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{}

		public virtual string Name
		{
			get { return "AcDxPropName_DynamicBlockProperties"; }
		}

		/// <summary>
		/// Locks in a dwg entity to search for properties.
		/// </summary>
		/// <returns>true if one or more properties have been found</returns>
		public virtual bool InitExtract(DBObject obj)
		{ 
			if( null == obj )
				return false;

			// Just a double check to make sure that the dynamic block reference is running inside
			// an accepted type.

			System.Type tmp_type = obj.GetType();
			// Accepts BlockReference or any subclass; every other type returns false.
			if (	(null != tmp_type)
					&& (tmp_type != InputType)
					&& (false == tmp_type.IsSubclassOf(InputType))
				)
				return false;

			BlockReference dbr = obj as BlockReference;
			// Non-dynamic block references have no dynamic properties to report.
			if (false == dbr.IsDynamicBlock)
				return false;

			// Well... this shouldn't happen...
			if( null == dbr )
				return false;

			DynamicBlockReferencePropertyCollection dbrProps = null;
			try
			{
				dbrProps = dbr.DynamicBlockReferencePropertyCollection;

				if( null == dbrProps )
					return false;

				// Each call that gets this far replaces the table, so properties from an earlier
				// entity are discarded.
				m_props = new Hashtable(dbrProps.Count);
				foreach( DynamicBlockReferenceProperty dbrp in dbrProps )
				{
					// Only properties flagged Show are collected.
					if(dbrp.Show)
					{
						// Add discovered property, using decorated syntax to create a custom key
						string tmp_key = Template.DynamicPropToGlobalName(dbrp.PropertyName, 0);
						// Properties mapping to the same global name overwrite each other, and the
						// last one wins.
						m_props[tmp_key] = dbrp;
					}
				}
				if( null != m_props && m_props.Count > 0 )
					return true;
			}
			finally
			{
				// The property collection is disposed on every path, including the early return
				// when it is empty.
				if(null != dbrProps)
					dbrProps.Dispose();
			}

			return false;
		}

		public virtual Type InputType
		{
			get { return typeof(BlockReference);}
		}
	}
}
