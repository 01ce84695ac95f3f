/*
 * Holds columns keyed by ColumnName in a Hashtable and, in order, in an ArrayList; every change
 * updates both, so enumeration and integer indexing follow the list while name lookup and Count
 * use the table. A column with a null or empty name is never stored, and storing a column whose
 * name is already present first removes the old one.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	[Serializable]
	internal class DxColumns : IDxColumns, IEnumerable, ISerializable
	{
		protected Hashtable m_dict;
		protected ArrayList m_values;

		public DxColumns(int capacity)
		{
			m_dict = new Hashtable(capacity);
			m_values = new ArrayList(capacity);
		}

		public DxColumns()
		{
			m_dict = new Hashtable();
			m_values = new ArrayList();
		}

		protected DxColumns(SerializationInfo info, StreamingContext context)
		{
			m_dict = SerializationUtil.GetValue("dictionary",typeof(Hashtable), info) as Hashtable;
			m_values = SerializationUtil.GetValue("values",typeof(ArrayList), info) as ArrayList;
		}

		#region IDxColumns Members

		/// <summary>
		/// Replacing a column by name moves it to the end: with A, B, C, adding a new B gives A, C,
		/// B.
		/// </summary>
		public virtual void Add(IDxColumn column)
		{
			string key = ColumnToKey(column);
			if(null != key && key.Length > 0)
			{
				if(m_dict.Contains(key))
				{
					this.Remove(key);
				}
				m_dict[key] = column;
				m_values.Add(column);
			}
		}

		public virtual void Clear()
		{
			Hashtable dict = m_dict;
			if(null != dict)
				dict.Clear();

			ArrayList vals = m_values;
			if(null != vals)
				vals.Clear();
		}

		public virtual bool Contains(string name)
		{
			return (null != name && name.Length > 0 && m_dict.Contains(name));
		}

		public virtual bool Contains(IDxColumn column)
		{
			string key = ColumnToKey(column);
			return (null != key && null != m_dict && key.Length > 0 && m_dict.Contains(key));
		}

		public virtual IEnumerator GetEnumerator()
		{
			return m_values.GetEnumerator();
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if(null != info)
			{
				info.AddValue("dictionary", m_dict);
				info.AddValue("values", m_values);
			}
		}

		/// <summary>
		/// ColumnToKey never returns null, so only the length is checked. The old column of the
		/// same name is removed before inserting, which can shift the positions after it down by
		/// one.
		/// </summary>
		public virtual void Insert(int index, IDxColumn column)
		{
			string key = ColumnToKey(column);
			if(key.Length > 0)
			{
				if(m_dict.Contains(key))
				{
					this.Remove(key);
				}
				m_dict[key] = column;
				m_values.Insert(index, column);
			}
		}

		public virtual void Remove(string columnName)
		{
			IDxColumn col = m_dict[columnName] as IDxColumn;
			ArrayList vals = m_values;
			if(null != vals)
				vals.Remove(col);

			Hashtable dict = m_dict;
			if(null != dict)
				dict.Remove(columnName);
		}

		public virtual void Remove(IDxColumn column)
		{
			string key = ColumnToKey(column);
			if(null != key && key.Length > 0)
			{
				this.Remove(key);
			}
		}

		#endregion

		#region Overridable Helpers
		/// <summary>
		/// Gives the empty string, not null, for a null or unnamed column, which Add, Insert,
		/// Remove and Contains treat as nothing to store or find.
		/// </summary>
		private string ColumnToKey(IDxColumn column)
		{
			if(null != column && null != column.ColumnName && column.ColumnName.Length > 0)
				return column.ColumnName;
			return "";
		}
		#endregion

		#region imp_property DxColumnsImpl::Item;
		public virtual IDxColumn this[int index]
		{
			get { return m_values[index] as IDxColumn;}
			// Replaces the column at index, or appends when index is Count or beyond: with three
			// columns, setting [1] removes the second and inserts the new one at position 1.
			set
			{
				if(index < m_values.Count)
					Remove(m_values[index] as IDxColumn);
				Insert(Math.Min(index, m_values.Count), value);
			}
		}
		#endregion

		#region imp_property DxColumnsImpl::Item;
		public virtual IDxColumn this[string name]
		{
			get { return m_dict[name] as IDxColumn;}
			// The name argument is ignored; the value is stored under its own ColumnName.
			set { Add(value);}
		}
		#endregion

		#region imp_property DxColumnsImpl::ool;
		public virtual int Count
		{
			get { return null == m_dict ? 0 : m_dict.Count;}
		}
		#endregion
	}
}
