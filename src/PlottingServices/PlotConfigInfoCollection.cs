/*
 * Exposes a native array of plot-configuration entries as a non-generic ICollection. The
 * enumerator walks indexes from 0 to Count - 1. For each index it wraps the entry in place inside
 * the array's buffer instead of copying it, so an entry can only be used while the array lives.
 */
using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcArray<ZcPlPlotConfigInfo, ZcArrayObjectCopyReallocator<ZcPlPlotConfigInfo> >")]
    public sealed partial class PlotConfigInfoCollection : EvnoTec.ZaldeLix.Runtime.DisposableWrapper, System.Collections.ICollection
    {
        public System.Collections.IEnumerator  GetEnumerator()
        { return new PlotConfigInfoCollectionEnumerator(this); }
        public void  CopyTo(PlotConfigInfo[] arr, int index)
        { ((System.Collections.ICollection)this).CopyTo((Array)arr, index); }

        internal PlotConfigInfoCollection(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }
        internal unsafe ZcPlPlotConfigInfoArray* GetImpObj()
        { return (ZcPlPlotConfigInfoArray*)UnmanagedObject.ToPointer(); }
        protected override unsafe void DeleteUnmanagedObject()
        { NativeMethods.DeletePlotConfigInfoArray(GetImpObj()); }

        public unsafe int  Count
        { get { return GetImpObj()->length(); } }
        /// <summary>
        /// Stores the entries as the enumerator yields them, from index on.
        /// </summary>
        void  System.Collections.ICollection.CopyTo(Array arr, int index)
        { foreach (object info in this) { arr.SetValue(info, index++); } }

	    public bool  IsSynchronized { get { return false; } }
	    public object  SyncRoot { get { return null; } }
    }

	internal class PlotConfigInfoCollectionEnumerator : System.Collections.IEnumerator
	{
		PlotConfigInfoCollection m_col;
		int m_nCurIdx;
		public PlotConfigInfoCollectionEnumerator(PlotConfigInfoCollection col)
		{ 
			m_col = col; 
			m_nCurIdx = -1;
		}

		/// <summary>
		/// Count is read on every step, so a native array that changes length during the walk moves
		/// the end.
		/// </summary>
		public virtual bool  MoveNext()
		{ m_nCurIdx++; return (m_nCurIdx < m_col.Count); }
		public virtual void  Reset()
		{ m_nCurIdx = -1; }
		public virtual unsafe object  Current 
		{ 
			get
			{
				// Before the first MoveNext (index -1) and after the last entry, Current throws
				// instead of reading outside the array.
				if (m_nCurIdx >= 0 && m_nCurIdx < m_col.Count)
				{
					ZcPlPlotConfigInfoArray* impObj = m_col.GetImpObj();
					// The array's first 8 bytes hold the address of its data, and entries sit 16
					// bytes apart: index 2 of data at address D is D + 32.
					IntPtr zinfo 
					= new IntPtr(
							m_nCurIdx * 16L + *(long*)impObj);
					// autoDelete is false because the entry's memory belongs to the array.
					return new PlotConfigInfo(zinfo, false);
				}
				else
				{	throw new System.InvalidOperationException();
				}
			}
		}
	}//PlotConfigInfoCollectionEnumerator
}
