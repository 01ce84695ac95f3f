/*
 * Extracts block attribute values from a BlockReference as named properties. InitExtract gathers
 * the ids of the reference's attribute references, skipping invisible ones in dynamic blocks, and
 * records the constant attribute definitions of the block at once; the references are then read
 * lazily, one per GetNextAttrib call. Each value is keyed by a global name built from its
 * upper-cased tag and a per-tag occurrence counter, so repeated tags get distinct names.
 * GetDxProperty reads until the requested name appears, GetDxPropertyNames reads everything left,
 * and DoneExtract drops all state.
 */
using System;
using System.Collections;

using EvnoTec.ZaldeLix.DatabaseServices;


namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Summary description for AttributePropertyExtractor.
	/// </summary>
	[Serializable]
	internal class DxAttributePropertyExtractor : IDxPropertyExtractor
	{
		#region constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public DxAttributePropertyExtractor()
		{
		}

		#endregion constructors

		#region private methods

		/// <summary>
		/// Per-extraction state set by InitExtract and cleared by DoneExtract, so it is left out of
		/// serialization: ids still to read, global name to item, and the last counter used per
		/// tag.
		/// </summary>
		[NonSerialized]
		private ObjectIdCollection m_objectids;
		[NonSerialized]
		private Hashtable m_attribs;
		[NonSerialized]
		private Hashtable m_counts;
		
		private class AttribItem
		{
			internal string tag;
			internal string displayName;
			internal string val;
		};

		/// <summary>
		/// Reads one pending attribute reference and stores it; a false result, whether because no
		/// ids remain or because the popped object isn't a tagged attribute reference, ends the
		/// loops in GetDxProperty and GetDxPropertyNames.
		/// </summary>
		private bool GetNextAttrib()
		{
			if( null == m_objectids || 0 == m_objectids.Count )
			{
				return false;
			}

			// Ids are taken from the end, so removing one doesn't shift the others.
			int idx = m_objectids.Count - 1;
			ObjectId id = m_objectids[idx];
			m_objectids.RemoveAt( idx );

			ReadOnlyTransaction tr = null;

			try
			{
				tr = new ReadOnlyTransaction( id.Database );
				if ( null != tr )
				{
					DBObject o = tr.GetObject( id );
					if ( null == o ) return false;

					AttributeReference ar = o as AttributeReference;

					if ( null == ar || null == ar.Tag ) return false;

					string tag = ar.Tag.ToUpper();

					int cntr;
					// Counter example: the first "NAME" gets 0 and the next gets 1, continuing
					// from any counters left by constant definitions in InitExtract.
					if ( null == m_counts[tag] )
					{
						cntr = 0;
					}
					else
					{
						cntr = ((int)m_counts[tag])+1;
					}

					AttribItem tmpAttrib = new AttribItem();

					if ( null != tmpAttrib )
					{
						tmpAttrib.tag = tag;
						tmpAttrib.displayName = tag;
						tmpAttrib.val = ar.TextString;
					}

					// The key depends on both tag and counter, which keeps repeated tags apart.
					string key = Template.TagToGlobalName(tag, cntr);

					m_attribs[key] = tmpAttrib;
					m_counts[tag] = cntr;
				}
			}
			finally
			{
				if( null != tr )
				{
					((IDisposable)tr).Dispose();
				}
			}

			return true;
		}

		#endregion private methods

		#region public methods

		/// <summary>
		/// IDxPropertyExtractor implementation
		/// </summary>
		public virtual bool InitExtract( DBObject obj )
		{
			if( null == obj )
			{
				return false;
			}

			Type inType = obj.GetType();
			// Accepts BlockReference or any subclass; other types are rejected before the cast
			// below.
			if( null != inType && inType != InputType && !inType.IsSubclassOf(InputType) )
			{
				return false;
			}

			BlockReference br = obj as BlockReference;
			if( null == br )
			{
				return false;
			}

			m_objectids = new ObjectIdCollection();
			ArrayList defAttribs = new ArrayList(20);

			ReadOnlyTransaction tr = null;

			try
			{
				tr = new ReadOnlyTransaction(br.Database);

				foreach(ObjectId id in br.AttributeCollection)
				{
					AttributeReference ar = tr.GetObject(id) as AttributeReference;
					if ( null != ar ) 
					{
						// Invisible attributes of dynamic blocks are never queued, so they never
						// become properties.
						if ( br.IsDynamicBlock && !ar.Visible ) continue;

						m_objectids.Add( id );
					}
				}

				ObjectId containerId = br.BlockTableRecord;
				BlockTableRecord container = (BlockTableRecord) tr.GetObject( containerId );
				if ( null != container ) 
				{
					foreach(ObjectId id in container)
					{
						if ( !id.IsValid ) continue;

						Entity ent = (Entity) tr.GetObject(id);
						// The exact type is compared, so subclasses of AttributeDefinition are not
						// collected.
						if ( null != ent && ent.GetType() == typeof(AttributeDefinition) ) 
						{		
							AttributeDefinition ad = ent as AttributeDefinition;
							if ( null != ad )
							{
								// Only constant definitions are recorded here; the other values
								// come from the attribute references queued above.
								if ( ad.Constant )
								{
									AttribItem tmpAttrib = new AttribItem();
									string tag = ad.Tag.ToUpper() ;
									tmpAttrib.tag = tag;
									tmpAttrib.displayName = tag;
									tmpAttrib.val = ad.TextString;
									defAttribs.Add(tmpAttrib);
								}
							}
						}
					}
				}
			}
			finally
			{
				if( null != tr )
				{
					((IDisposable)tr).Dispose();
				}
			}

			// Capacity covers every queued id plus every constant definition.
			m_attribs = new Hashtable(m_objectids.Count + defAttribs.Count);
			m_counts = new Hashtable(m_objectids.Count + defAttribs.Count);

			int i = 0;

			if( 0 < defAttribs.Count )
			{
				// Constant definitions are keyed first, so their tags take counter 0 before any
				// attribute reference with the same tag.
				do
				{
					AttribItem attrib = (AttribItem) defAttribs[i];

					int cntr = 0;
					if ( null != m_counts[attrib.tag] )
					{
						cntr = ((int)m_counts[attrib.tag])+1;
					}

					string key = Template.TagToGlobalName(attrib.tag, cntr);
				
					m_attribs[key] = attrib;
					m_counts[attrib.tag] = cntr;

					i++;

				}while (i < defAttribs.Count);
			}

			return true;
		}

		public virtual void DoneExtract()
		{
			m_objectids = null;
			m_attribs = null;
			m_counts = null;
		}

		public virtual IDxProperty GetDxProperty( string globalPropName )
		{
			if ( null != m_attribs )
			{
				if ( null != globalPropName && 0 != globalPropName.Length )
				{
					// Reads pending attributes one by one until the name is present; a name that
					// never appears uses up the ids and returns null.
					while ( !m_attribs.Contains(globalPropName) )
					{
						if ( !GetNextAttrib() ) return null;
					}
					AttribItem attrib = (AttribItem) m_attribs[globalPropName];
					return new DxProperty ( globalPropName, attrib.displayName, this,
						typeof( AttributeReference ),
						DefaultPropertyExtractors.DefaultPropertyFlags,
						attrib.val);
				}
			}

			return null;
		}

		public virtual string [] GetDxPropertyNames()
		{
			if ( null != m_attribs && null != m_attribs.Keys )
			{
				// Reads every pending attribute first so the returned names are complete.
				while ( GetNextAttrib() ) 
				{
					;
				}
				// An empty table gives a zero-length array, while an extractor with no InitExtract
				// state gives null.
				string [] names = new string [m_attribs.Keys.Count];
				if ( m_attribs.Keys.Count > 0 )
				{
					m_attribs.Keys.CopyTo( names, 0 );
				}
				return names;
			}
			return null;
		}
		public virtual string Name
		{
			get { return "AcDxPropName_BlockAttributes"; }
		}

		public virtual Type InputType
		{
			get { return typeof( BlockReference ); }
		}

		#endregion public methods
	}
}
