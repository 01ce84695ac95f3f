/*
 * Walks a DsdEntryCollection by index from -1, wrapping each native entry without ownership so the
 * collection keeps its entries; Current throws outside 0 to Count - 1.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Internal.PlottingServices;

namespace EvnoTec.ZaldeLix.PlottingServices
{
	public class DsdEntryCollectionEnumerator : IEnumerator
	{
		private DsdEntryCollection m_DECcol;

		private int m_Ii;

		protected internal DsdEntryCollectionEnumerator(DsdEntryCollection collection)
		{
			this.m_DECcol = collection;
			this.m_Ii = -1;
		}

		public virtual unsafe object Current
		{
			get
			{
				if (this.m_Ii >= 0 && this.m_Ii < this.m_DECcol.Count)
				{
					var impObj = this.m_DECcol.GetImpObj();
					// Entry i sits 16 × i bytes past the array start read from the collection's
					// first word, so index 2 from base B is at B + 32.
					IntPtr unmanagedPointer = new IntPtr((void*)((long)this.m_Ii * 16L + *(long*)impObj));
					return new DsdEntry(unmanagedPointer, false);
				}
				throw new InvalidOperationException();
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			this.m_Ii++;
			return this.m_Ii < this.m_DECcol.Count;
		}

		public virtual void Reset()
		{
			this.m_Ii = -1;
		}
	}
}
