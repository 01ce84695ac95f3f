namespace EvnoTec.ZaldeLix.Windows {

using System;
using System.Collections;
using EvnoTec.ZaldeLix.Runtime;

/// <summary>
/// Represents a collection of Pane objects.
/// </summary>
public sealed partial class PaneCollection : IList {
	private unsafe ZcApStatusBar* m_ZcAstatusbarImpl;

	internal unsafe PaneCollection(ZcApStatusBar* impl) {
		m_ZcAstatusbarImpl = impl;
	}

	public void CopyTo(Pane[] a, int index) {
		int i = 0;
		// Count is read again on every pass, so the copy follows the status bar if panes change
		// during the loop.
		if( 0 < Count ) {
			do {
				// No bounds check is made here, so the array needs room for Count elements from
				// index on or it throws.
				a[i+index] = this[i];
			}
			while( ++i < Count );
		}
	}

	// Gets the number of Panes in this collection.
	public int Count {
		get {
			unsafe {
				return m_ZcAstatusbarImpl->GetPaneCount();
			}
		}
		// The setter always throws, so the count can only change by adding or removing panes.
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
			// False makes the shared status-bar enumerator walk panes rather than tray items.
			return new StatusBarEnumeratorImpl(m_ZcAstatusbarImpl, false);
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
		return this.Add((Pane)value);
	}

	// Determines whether the System.Collections.IList contains
	// a specific value.
	bool IList.Contains(object value) {
		return IndexOf((Pane)value) != -1;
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
			Pane pane = (Pane)value;
			if( pane == (object)null ) {
				throw new InvalidCastException();
			}
			this[index] = pane;
		}
	}

	// Determines the index of a specific item in the System.Collections.IList.
	int IList.IndexOf(object value) {
		if( value == null ) {
			throw new ArgumentNullException();
		}
		Pane pane = (Pane)value;
		if( pane == (object)null ) {
			throw new InvalidCastException();
		}
		return this.IndexOf(pane);
	}

	// Inserts an item to the System.Collections.IList at the specified position.
	void IList.Insert(int index, object value) {
		if( value == null ) {
			throw new ArgumentNullException();
		}
		Pane pane = (Pane)value;
		if( pane == (object)null ) {
			throw new InvalidCastException();
		}
		this.Insert(index, pane);
	}

	// Removes the first occurrence of a specific object from the System.Collections.IList.
	void IList.Remove(object value) {
		if( value == null ) {
			throw new ArgumentNullException();
		}
		// A pane that is not in the collection throws InvalidOperationException instead of being
		// ignored.
		if( this.Contains((Pane)value) == false ) {
			throw new InvalidOperationException();
		}
		Pane pane = (Pane)value;
		if( pane == (object)null ) {
			throw new InvalidCastException();
		}
		this.Remove(pane);
	}

	// Gets or sets the pane at the index. Setting removes (and deletes) the pane that was
	// there and puts the new one in its place.
	public unsafe Pane this[int index] {
		get {
			ZcPane* pane = m_ZcAstatusbarImpl->GetPane(index);
			if( pane == null ) {
				throw new ArgumentOutOfRangeException("index");
			}
			return (Pane)StatusBarItem.FromNative((ZcStatusBarItem*)pane, p => Pane.Create(p, false));
		}
		set {
			RemoveAt(index);
			Insert(index, value);
		}
	}

	// Adds the pane at the end and returns its index. The status bar takes the pane
	// over: the wrapper no longer deletes it.
	public unsafe int Add(Pane value) {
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

	// Inserts the pane at the index, which may be Count.
	public unsafe void Insert(int index, Pane value) {
		if( value == null ) {
			throw new ArgumentNullException("value");
		}
		Interop.CheckBoolean(m_ZcAstatusbarImpl->Insert(index, value.GetImpObj()));
		Interop.SetAutoDelete(value, false);
	}

	// Removes the pane from the status bar, which deletes it: its Deleted event is raised
	// and the wrapper is left disposed.
	public unsafe void Remove(Pane value) {
		if( value == null ) {
			throw new ArgumentNullException("value");
		}
		Interop.CheckBoolean(m_ZcAstatusbarImpl->Remove(value.GetImpObj(), 1));
	}

	public void RemoveAt(int index) {
		Remove(this[index]);
	}

	// The index of the pane, or -1 when it is not in this status bar.
	public unsafe int IndexOf(Pane value) {
		if( value == null || value.IsDisposed ) {
			return -1;
		}
		return m_ZcAstatusbarImpl->GetIndex(value.GetImpObj());
	}

	public bool Contains(Pane value) {
		return IndexOf(value) != -1;
	}

	// Removes and deletes every pane.
	public unsafe void Clear() {
		m_ZcAstatusbarImpl->RemoveAll();
	}
}
}
