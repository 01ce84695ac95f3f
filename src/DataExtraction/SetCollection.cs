/*
 * Implements an unordered set of objects on a Hashtable, storing each item as a key with a null
 * value. Adding a duplicate leaves one entry, and enumeration follows the table's key order.
 */
using System;
using System.Collections;
using System.Windows;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	public class SetCollection : ICollection, IEnumerable
	{
		protected Hashtable m_items;

		public SetCollection()
		{
			m_items = new System.Collections.Hashtable();
		}

		public void Add(object item)
		{
			m_items[item] = null;
		}

		public void Clear()
		{
			m_items.Clear();
		}

		public SetCollection Clone()
		{
			var setCollection = new SetCollection();
			// Copies the table, not the items: both sets share the same item objects, but adding
			// or removing in one leaves the other unchanged.
			setCollection.m_items = (Hashtable)m_items.Clone();
			return setCollection;
		}

		public bool Contains(object item)
		{
			return m_items.ContainsKey(item);
		}

		public virtual void CopyTo(Array array, int index)
		{
			m_items.Keys.CopyTo(array, index);
		}

		public virtual IEnumerator GetEnumerator()
		{
			return m_items.Keys.GetEnumerator();
		}

		public void Remove(object item)
		{
			m_items.Remove(item);
		}

		public virtual bool IsSynchronized
		{
			get
			{
				return m_items.IsSynchronized;
			}
		}

		public virtual int Count
		{
			get
			{
				return m_items.Count;
			}
		}

		public virtual object SyncRoot
		{
			get
			{
				return m_items.SyncRoot;
			}
		}
	}
}
