/*
 * A list view over a Menu's m_menuItems list that holds no items of its own. Every read and write
 * goes straight to the owner's list, so a change made through either one shows in the other. The
 * typed members take and return MenuItem, while the explicit IList members take object and cast it
 * to IMenuItem, throwing InvalidCastException for any other type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows
{
	public sealed class MenuItemCollection : IList, ICollection, IEnumerable, IEnumerable<IMenuItem>
	{
		private Menu m_owner;

		public MenuItem this[int index]
		{
			get
			{
				// The stored IMenuItem is cast to MenuItem. An item of another IMenuItem type
				// added through IList makes this getter throw InvalidCastException.
				return (MenuItem)m_owner.m_menuItems[index];
			}
			set
			{
				m_owner.m_menuItems[index] = value;
			}
		}

		object IList.this[int index]
		{
			get
			{
				return m_owner.m_menuItems[index];
			}
			set
			{
				m_owner.m_menuItems[index] = (IMenuItem)value;
			}
		}

		public int Count
		{
			get
			{
				return m_owner.m_menuItems.Count;
			}
		}

		bool ICollection.IsSynchronized
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

		object ICollection.SyncRoot
		{
			get
			{
				// The lock object is this wrapper, not the owner's list.
				return this;
			}
		}

		public bool IsFixedSize
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

		public bool IsReadOnly
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_owner.m_menuItems.IsReadOnly;
			}
		}

		public MenuItemCollection(Menu owner)
		{
			m_owner = owner;
		}

		int IList.Add(object value)
		{
			m_owner.m_menuItems.Add((IMenuItem)value);
			// The result assumes Add appends at the end: a list of 3 items returns index 3.
			return m_owner.m_menuItems.Count - 1;
		}

		public int Add(MenuItem p)
		{
			return ((IList)this).Add((object)p);
		}

		public void Clear()
		{
			m_owner.m_menuItems.Clear();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		bool IList.Contains(object value)
		{
			return m_owner.m_menuItems.Contains((IMenuItem)value);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Contains(MenuItem p)
		{
			return m_owner.m_menuItems.Contains(p);
		}

		void ICollection.CopyTo(Array a, int index)
		{
			// Copies all Count items with no length check, so SetValue throws when the array has
			// too few slots from index onward.
			for (int i = 0; i < Count; i++)
				a.SetValue(m_owner.m_menuItems[i], i + index);
		}

		public void CopyTo(MenuItem[] a, int index)
		{
			// Stops at the end of the array: 5 items copied into a 4-slot array at index 2 write
			// only items 0 and 1, and the rest are skipped.
			for (int i = 0; i < Count && i + index < a.Length; i++)
			{
				MenuItem menuItem = this[i];
				a[i + index] = menuItem;
			}
		}

		public IEnumerator<IMenuItem> GetEnumerator()
		{
			return m_owner.m_menuItems.GetEnumerator();
		}

		int IList.IndexOf(object value)
		{
			return m_owner.m_menuItems.IndexOf((IMenuItem)value);
		}

		public int IndexOf(MenuItem p)
		{
			return m_owner.m_menuItems.IndexOf(p);
		}

		void IList.Insert(int index, object value)
		{
			m_owner.m_menuItems.Insert(index, (IMenuItem)value);
		}

		public void Insert(int index, MenuItem p)
		{
			m_owner.m_menuItems.Insert(index, p);
		}

		void IList.Remove(object value)
		{
			m_owner.m_menuItems.Remove((IMenuItem)value);
		}

		public void Remove(MenuItem value)
		{
			m_owner.m_menuItems.Remove(value);
		}

		public void RemoveAt(int index)
		{
			m_owner.m_menuItems.RemoveAt(index);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
