namespace EvnoTec.ZaldeLix.Windows {

using System;
using System.Collections;
using EvnoTec.ZaldeLix.Runtime;

/// <summary>
/// Represents a collection of TrayItem objects.
/// </summary>
public sealed partial class TrayItemCollection : IList {
	private unsafe ZcApStatusBar* m_ZcAstatusbarImpl;

	internal unsafe TrayItemCollection(ZcApStatusBar* impl) {
		m_ZcAstatusbarImpl = impl;
	}

	public void CopyTo(TrayItem[] a, int index) {
		int i = 0;
		// Count is read again on every pass, and the target array needs room for Count elements
		// from index on.
		if( 0 < Count ) {
			do {
				a[i+index] = this[i];
			}
			while( ++i < Count );
		}
	}

	// Gets the number of TrayItems in this collection.
	public int Count {
		get {
			unsafe {
				return m_ZcAstatusbarImpl->GetTrayItemCount();
			}
		}
		// The setter always throws, so the count can only change by adding or removing tray items.
		set {
			throw new InvalidOperationException();
		}
	}

	// Gets a value indicating whether access
	// to the collection is synchronized (thread-safe).
	public bool IsSynchronized {
		get {
			return false;
		}
	}

	// Gets an object that can be used to synchronize
	// access to the collection.
	public object SyncRoot {
		get {
			return this;
		}
	}

	public IEnumerator GetEnumerator() {
		unsafe {
			// True makes the shared status-bar enumerator walk tray items rather than panes.
			return new StatusBarEnumeratorImpl(m_ZcAstatusbarImpl, true);
		}
	}

	// Copies the elements of the collection to the specified
	// one-dimensional System.Array object, starting at the
	// specified index in the array.
	void ICollection.CopyTo(Array a, int index) {
		int i = 0;
		if( 0 < Count ) {
			do {
				a.SetValue(this[i], i+index);
			}
			while( ++i < Count );
		}
	}

	// Adds an item to the System.Collections.IList.
	// System.Collections.IList.Add.
	int IList.Add(object value) {
		if( value == null ) {
			throw new ArgumentNullException();
		}
		// The null check above already throws, so only the cast on the next line can still fail,
		// throwing InvalidCastException.
		if( value == (object)null ) {
			throw new InvalidCastException();
		}
		return this.Add((TrayItem)value);
	}

	// Determines whether the System.Collections.IList contains
	// a specific value.
	bool IList.Contains(object value) {
		return IndexOf((TrayItem)value) != -1;
	}

	// Gets a value indicating whether the System.Collections.IList has a fixed size.
	public bool IsFixedSize {
		get {
			return false;
		}
	}

	// Gets a value indicating whether the System.Collections.IList is read-only.
	public bool IsReadOnly {
		get {
			return false;
		}
	}

	// Gets or sets the element at the specified index.
	object IList.this[int index] {
		get {
			return this[index];
		}
		set {
			if( value == null ) {
				throw new ArgumentNullException();
			}
			TrayItem trayItem = (TrayItem)value;
			if( trayItem == (object)null ) {
				throw new InvalidCastException();
			}
			this[index] = trayItem;
		}
	}

	// Determines the index of a specific item in the System.Collections.IList.
	int IList.IndexOf(object value) {
		if( value == null ) {
			throw new ArgumentNullException();
		}
		TrayItem trayItem = (TrayItem)value;
		if( trayItem == (object)null ) {
			throw new InvalidCastException();
		}
		return this.IndexOf(trayItem);
	}

	// Inserts an item to the System.Collections.IList at the specified position.
	void IList.Insert(int index, object value) {
		if( value == null ) {
			throw new ArgumentNullException();
		}
		TrayItem trayItem = (TrayItem)value;
		if( trayItem == (object)null ) {
			throw new InvalidCastException();
		}
		this.Insert(index, trayItem);
	}

	// Removes the first occurrence of a specific object from the System.Collections.IList.
	void IList.Remove(object value) {
		if( value == null ) {
			throw new ArgumentNullException();
		}
		// A tray item that is not in the collection throws InvalidOperationException instead of
		// being ignored.
		if( this.Contains((TrayItem)value) == false ) {
			throw new InvalidOperationException();
		}
		TrayItem trayItem = (TrayItem)value;
		if( trayItem == (object)null ) {
			throw new InvalidCastException();
		}
		this.Remove(trayItem);
	}

	// Gets or sets the tray item at the index. Setting removes (and deletes) the tray item that was
	// there and puts the new one in its place.
	public unsafe TrayItem this[int index] {
		get {
			ZcTrayItem* item = m_ZcAstatusbarImpl->GetTrayItem(index);
			if( item == null ) {
				throw new ArgumentOutOfRangeException("index");
			}
			return (TrayItem)StatusBarItem.FromNative((ZcStatusBarItem*)item, p => TrayItem.Create(p, false));
		}
		set {
			RemoveAt(index);
			Insert(index, value);
		}
	}

	// Adds the tray item at the end and returns its index. The status bar takes the tray item
	// over: the wrapper no longer deletes it.
	public unsafe int Add(TrayItem value) {
		if( value == null ) {
			throw new ArgumentNullException("value");
		}
		int index = m_ZcAstatusbarImpl->Add(value.GetImpObj());
		if( index < 0 ) {
			throw new InvalidOperationException();
		}
		Interop.SetAutoDelete(value, false);
		return index;
	}

	// Inserts the tray item at the index, which may be Count.
	public unsafe void Insert(int index, TrayItem value) {
		if( value == null ) {
			throw new ArgumentNullException("value");
		}
		Interop.CheckBoolean(m_ZcAstatusbarImpl->Insert(index, value.GetImpObj()));
		Interop.SetAutoDelete(value, false);
	}

	// Removes the tray item from the status bar, which deletes it: its Deleted event is raised
	// and the wrapper is left disposed.
	public unsafe void Remove(TrayItem value) {
		if( value == null ) {
			throw new ArgumentNullException("value");
		}
		Interop.CheckBoolean(m_ZcAstatusbarImpl->Remove(value.GetImpObj(), 1));
	}

	public void RemoveAt(int index) {
		Remove(this[index]);
	}

	// The index of the tray item, or -1 when it is not in this status bar.
	public unsafe int IndexOf(TrayItem value) {
		if( value == null || value.IsDisposed ) {
			return -1;
		}
		return m_ZcAstatusbarImpl->GetIndex(value.GetImpObj());
	}

	public bool Contains(TrayItem value) {
		return IndexOf(value) != -1;
	}

	// Removes and deletes every tray item.
	public unsafe void Clear() {
		m_ZcAstatusbarImpl->RemoveAllTrayIcons();
	}
}
}
