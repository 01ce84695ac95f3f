/*
 * Maps values to display aliases. Format takes a value's string form and returns the string of the
 * matching table entry if that string is a key, otherwise the string itself. The table is exposed
 * through the Hashtable property for callers to fill and is serialized under "dictionary".
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Collections;

using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Summary description for DxAliasFormatter.
	/// </summary>
	[Serializable]
	internal class DxAliasFormatter : IDxValueFormatter, ISerializable
	{
		protected Hashtable m_dict;

		#region constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public DxAliasFormatter()
		{
			m_dict = new Hashtable();
		}
		
		/// <summary>
		/// Constructor for serialization
		/// </summary>
		protected DxAliasFormatter(SerializationInfo info, StreamingContext context)
		{
			m_dict = new Hashtable();
			// If the lookup yields null, the empty table created above is kept, so Format never
			// works on a null table.
			object hashtable = SerializationUtil.GetValue("dictionary", typeof(Hashtable), info);
			if( null != hashtable ) 
			{
				m_dict = (Hashtable) hashtable;
			}
		}

		#endregion constructors

		#region public methods

		/// <summary>
		/// IDxValueFormatter implementation
		/// </summary>
		public virtual object Format(object val)
		{
			if( null == val )
			{
				return null;
			}

			string sel = val.ToString();
			Hashtable d = m_dict;
			// Keys are matched by the value's string form: the integer 3 finds a key "3" but not
			// an integer key 3, and a value with no key comes back unchanged as "3".
			if ( null != d && d.Contains( sel ) )
			{
				return m_dict[sel].ToString();
			}
			else
			{
				return sel;
			}
		}

		/// <summary>
		/// ISerializable implementation
		/// </summary>
		public virtual void GetObjectData(
			SerializationInfo info, StreamingContext context )
		{
			if( null != info ) 
			{
				info.AddValue( "dictionary", m_dict );
			}
		}

		#endregion public methods

		#region public properties

		public Hashtable Hashtable
		{
			get { return m_dict; }
		}

		#endregion public properties
	}
}
