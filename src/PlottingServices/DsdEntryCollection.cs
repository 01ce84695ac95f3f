using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPlDSDEntries")]
    public sealed partial class DsdEntryCollection : EvnoTec.ZaldeLix.Runtime.DisposableWrapper, System.Collections.ICollection
    {
        /// <summary>
        /// Reinterprets the wrapped native pointer. Each call reads UnmanagedObject again, so
        /// nothing is cached.
        /// </summary>
        internal unsafe ZcPlDSDEntries* GetImpObj()
        { return (ZcPlDSDEntries*)UnmanagedObject.ToPointer(); }
        internal DsdEntryCollection(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }

        /// <summary>
        /// Forwards to the ICollection.CopyTo implementation. The second argument is passed on as
        /// the start index.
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

        /// <summary>
        /// Returns a new wrapper that holds its own native copy of the entries at unmanagedPointer.
        /// </summary>
        public static unsafe DsdEntryCollection CopyFromUnmanagedObject(IntPtr unmanagedPointer)
        {
	        ZcPlDSDEntries* impObj = null;
	        ZcPlDSDEntries* otherImpObj = null;

	        DsdEntryCollection mgObj = new DsdEntryCollection();

	        otherImpObj = (ZcPlDSDEntries*)unmanagedPointer.ToPointer();
	        impObj = mgObj.GetImpObj();
	        // If both pointers are the same object, the native copy is skipped, so an object is
	        // never copied onto itself.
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
