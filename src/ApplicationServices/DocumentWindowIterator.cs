/*
 * Wraps a native document-window iterator and exposes it as a non-generic enumerator. The native
 * iterator already stands on its first window, so the first MoveNext only clears m_bBeforeFirst
 * and later calls advance natively. Each call then reports whether the native side has not yet
 * finished. Current builds a DocumentWindow from the native current item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
	[Wrapper("ZcApDocWindowIterator")]
	class DocumentWindowIterator : DisposableWrapper, IEnumerator
	{
		/// <summary>
		/// True until the first MoveNext, which stops that call from skipping the first window.
		/// </summary>
		internal bool m_bBeforeFirst;

		/// <summary>
		/// Takes over the native iterator, which starts on its first window.
		/// </summary>
		internal unsafe DocumentWindowIterator(ZcApDocWindowIterator* pIterator)
			: base(new IntPtr(pIterator), true)
		{
			m_bBeforeFirst = true;
		}

		internal unsafe ZcApDocWindowIterator* GetImpObj()
		{
			return (ZcApDocWindowIterator*)UnmanagedObject.ToPointer();
		}

		#region Interface Members

		public virtual unsafe object Current
		{
			get
			{
				if (!m_bBeforeFirst && !Module1.fkn(GetImpObj()))
				{
					return MultiDocWindowCollection.CreateDocumentWindow(Module1.fkm(GetImpObj()));
				}
				// Reading Current before the first MoveNext, or once the native iterator reports
				// it is finished, throws.
				throw new InvalidOperationException();
			}
		}

		public virtual unsafe bool MoveNext()
		{
			if (m_bBeforeFirst)
			{
				m_bBeforeFirst = false;
			}
			else
			{
				ZcApDocWindowIterator* pIterator = GetImpObj();
				if (pIterator != null)
				{
					Module1.fkl(pIterator);
				}
			}
			return !Module1.fkn(GetImpObj());
		}

		/// <summary>
		/// Does nothing, so the native position is kept and enumeration cannot start over.
		/// </summary>
		public virtual void Reset()
		{

		}

		#endregion

		#region DisposableWrapper Members

		/// <summary>
		/// Calls fkk on the native iterator, then frees it with delete, passing 8 as the size.
		/// </summary>
		protected override unsafe void DeleteUnmanagedObject()
		{
			ZcApDocWindowIterator* pIterator = GetImpObj();
			if (pIterator != null)
			{
				Module1.fkk(pIterator);
				Module1.delete(pIterator, 8ul);
			}
		}

		#endregion
	}

}
