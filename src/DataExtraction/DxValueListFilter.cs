/*
 * Filters items by membership in a set of values compared through their lower-cased string form.
 * IsOk reports whether an item's key is in the set, inverted when ValuesAreOk is false, so one
 * list can act either as an allow list or as a block list. Add, Remove and Contains all go through
 * ValueToKey, and the set and flag are serialized under "dictionary" and "valuesOk".
 */
using System;
using System.Runtime.Serialization;
using System.Collections;

using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Summary description for DxValueListFilter.
	/// </summary>
	[Serializable]
	internal class DxValueListFilter : IDxValueListFilter, ISerializable
	{
		#region private fields

		protected bool m_valuesAreOk;
		protected Hashtable m_dict;

		#endregion private fields

		/// <summary>
		/// Constructor for serialization. 
		/// </summary>
		protected DxValueListFilter( SerializationInfo info, StreamingContext context )
		{
			// A missing entry, or one that isn't a Hashtable, leaves null and falls back to an
			// empty table below.
			m_dict = SerializationUtil.GetValue(
				"dictionary", typeof( Hashtable ), info ) as Hashtable;

			if ( null == m_dict )
			{
				m_dict = new Hashtable();
			}

			// Unlike the other constructors, m_valuesAreOk starts as false here unless TryGetValue
			// assigns it.
			SerializationUtil.TryGetValue(
				"valuesOk", ref m_valuesAreOk, info );
		}
	
		#region constructors
		
		/// <summary>
		/// Constructor
		/// </summary>
		public DxValueListFilter( int capacity )
		{
			m_valuesAreOk = true;
			m_dict = new Hashtable(capacity);
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public DxValueListFilter( ArrayList values )
		{
			m_valuesAreOk = true;
			m_dict = new Hashtable( values.Count );
			foreach( object i in values )
			{
				Add( i );
			}
		}
		
		/// <summary>
		/// Default Constructor
		/// </summary>
		public DxValueListFilter()
		{
			m_valuesAreOk = true;
			m_dict = new Hashtable();
		}
		
		#endregion constructors

		#region public methods
		
		/// <summary>
		/// ISerializable implementation
		/// </summary>
		public virtual void GetObjectData(
			SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "dictionary", m_dict );
			info.AddValue( "valuesOk", m_valuesAreOk );
		}
		
		/// <summary>
		/// IDxValueListFilter implementation
		/// </summary>
		public virtual void Add( object val )
		{
			// Values with the same key replace each other: adding "Door" after "DOOR" keeps one
			// entry holding "Door".
			m_dict[ValueToKey(val)]=val;
		}

		/// <summary>
		/// IDxValueListFilter implementation
		/// </summary>
		public virtual void Clear()
		{
			m_dict.Clear();
		}

		/// <summary>
		/// IDxValueListFilter implementation
		/// </summary>
		public virtual bool Contains( object val )
		{
			return m_dict.Contains( ValueToKey(val) );
		}
		
		/// <summary>
		/// IDxValueListFilter implementation
		/// </summary>
		public virtual IEnumerator GetEnumerator()
		{
			// Enumerates the stored original values, not the lower-cased keys.
			return m_dict.Values.GetEnumerator();
		}
		
		/// <summary>
		/// IDxFilter implementation
		/// </summary>
		public virtual bool IsOk( object item )
		{
			// Null is never accepted, whichever way ValuesAreOk is set.
			if ( null == item ) 
			{
				return false;
			}

			bool ret;

			string key = ValueToKey(item);

			ret = m_dict.Contains( key );

			// Example with the set {"wall"} and ValuesAreOk false: "Wall" gives false and "Door"
			// gives true.
			if ( !m_valuesAreOk )
				return !ret;
			else
				return ret;
		}

		/// <summary>
		/// IDxValueListFilter implementation
		/// </summary>
		public virtual void Remove( object val )
		{
			m_dict.Remove( ValueToKey(val) );
		}

		#endregion public methods

		#region protected methods
		
		/// <summary>
		/// ValueToKey implementation
		/// </summary>
		protected virtual string ValueToKey( object val )
		{
			// ToLower uses the current culture, so key matching follows that culture's casing
			// rules.
			return val.ToString().ToLower();
		}
				
		#endregion protected methods
		
		#region public properties
		
		/// <summary>
		/// IDxValueListFilter implementation
		/// </summary>
		public virtual bool ValuesAreOk
		{
			get { return m_valuesAreOk; } 
			set{ m_valuesAreOk = value;}
		}

		/// <summary>
		/// IDxValueListFilter implementation
		/// </summary>
		public virtual int Count
		{
			get {return m_dict.Count;}
		}
		
		#endregion public properties

	}
}
