/*
 * Wraps a native list of sheet-set entries as a non-generic ICollection. Count reads the native
 * length, enumeration goes through DsdEntryCollectionEnumerator, and both CopyTo overloads copy
 * whatever that enumerator yields. A collection either adopts an existing native pointer or
 * allocates and constructs its own, and CopyFromUnmanagedObject gives a caller an owned copy of
 * another native list.
 */
using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPlDSDEntries")]
    public sealed partial class DsdEntryCollection : EvnoTec.ZaldeLix.Runtime.DisposableWrapper, System.Collections.ICollection
    {
        /// <summary>
        /// Reinterprets the wrapped pointer as the native list; every native call in this class
        /// goes through it.
        /// </summary>
        internal unsafe ZcPlDSDEntries* GetImpObj()
        { return (ZcPlDSDEntries*)UnmanagedObject.ToPointer(); }
        internal DsdEntryCollection(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }
        /// <summary>
        /// A new, empty collection whose native array this wrapper owns.
        /// </summary>
        public unsafe DsdEntryCollection()
            : base(new IntPtr(NativeMethods.ZcPlDSDEntries_ZcPlDSDEntries((ZcPlDSDEntries*)NativeMethods.zcHeapAlloc(0L, (ulong)sizeof(ZcPlDSDEntries)))), true)
        { }
        /// <summary>
        /// Hands the native list to its matching delete routine.
        /// </summary>
        protected override unsafe void DeleteUnmanagedObject()
        { NativeMethods.DeleteDsdEntries(GetImpObj()); }

        public unsafe int  Count
        { get { return GetImpObj()->length(); } }
        /// <summary>
        /// Stores the entries as the enumerator yields them, from index on.
        /// </summary>
        void  System.Collections.ICollection.CopyTo(Array arr, int index)
        { foreach (object entry in this) { arr.SetValue(entry, index++); } }

        /// <summary>
        /// The second argument, whatever its name, is passed on as the start index of the
        /// non-generic CopyTo.
        /// </summary>
        public void  CopyTo(DsdEntry[] arr, int size)
        { ((System.Collections.ICollection)this).CopyTo((Array)arr, size); }
        public System.Collections.IEnumerator  GetEnumerator()
        { return new DsdEntryCollectionEnumerator(this); }
        public bool  Contains(object value)
        { return false; }
        public int  IndexOf(object value)
        { return -1; }
        public void  Remove(object value)
        { throw new NotSupportedException(); }

        public static unsafe DsdEntryCollection CopyFromUnmanagedObject(IntPtr unmanagedPointer)
        {
	        ZcPlDSDEntries* impObj = null;
	        ZcPlDSDEntries* otherImpObj = null;

	        // The new wrapper owns a freshly constructed empty list, so the copy below lands in
	        // memory this wrapper frees.
	        DsdEntryCollection mgObj = new DsdEntryCollection();

	        otherImpObj = (ZcPlDSDEntries*)unmanagedPointer.ToPointer();
	        impObj = mgObj.GetImpObj();
	        // Skips the copy when both pointers name the same native object.
	        if (impObj != otherImpObj)
	        {
		        NativeMethods.ZcPlDSDEntries_ZcPlDSDEntries(impObj, otherImpObj);
	        }
	        return mgObj;
        }//CopyFromUnmanagedObject

		public object  SyncRoot { get { return null; } }
		public bool  IsSynchronized { get { return false; } }
		public bool  IsFixedSize { get { return false; } }
		public bool  IsReadOnly { get { return false; } }
    }
}
