/*
 * Holds object enumerators in a Hashtable keyed by each item's GetHashCode. An item whose hash
 * code matches an existing key replaces it, and Remove drops whichever entry has the same hash
 * code. The table itself is serialized as is.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Collection of object enumerators
	/// </summary>
	[Serializable]
	class DxDwgObjectEnumerators: IDxDwgObjectEnumerators, ISerializable
	{
		// Hashtable of DwgObjectEnumerator, keyed on hash code

		private System.Collections.Hashtable m_items;

		public DxDwgObjectEnumerators() 
		{
			// Initial capacity of 5; the table grows as needed.
			m_items = new Hashtable(5);
		}

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		protected DxDwgObjectEnumerators(SerializationInfo info, StreamingContext context)
		{
            m_items = new Hashtable(5);
            object value = SerializationUtil.GetValue(
                "m_items", typeof(Hashtable), info);
            // If the stored value is missing, the empty table created above is kept.
            if (null != value)
                m_items = value as Hashtable;
		}

		/// <summary>
		/// Add an item based on its hashcode
		/// </summary>
		public virtual void Add(IDxDwgObjectEnumerator item)
		{
			if (null == item)
				return;

			// Keyed by hash code, so adding the same item twice leaves a single entry.
			m_items[item.GetHashCode()] = item;
		}

		public virtual void Clear()
		{
			m_items.Clear();
		}

		/// <summary>
		/// Returns IEnumerator
		/// </summary>
		public virtual IEnumerator GetEnumerator()
		{
			return m_items.Values.GetEnumerator();
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            info.AddValue("m_items", m_items);
		}

		public virtual void Remove(IDxDwgObjectEnumerator item)
		{
			if (null == item)
				return;

			// Removing an item that is not present does nothing.
			m_items.Remove(item.GetHashCode());
		}

		public virtual int Count
		{get{return m_items.Count;}}

	}
}
