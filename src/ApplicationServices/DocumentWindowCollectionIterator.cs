/*
 * Walks a list of DocumentWindow objects by index for non-generic enumeration, starting before the
 * first item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
	class DocumentWindowCollectionIterator : IEnumerator
	{
		private int m_iPos;
		private List<DocumentWindow> m_List;

		internal DocumentWindowCollectionIterator(List<DocumentWindow> list)
		{
			m_List = list;
			// -1 means before the first item, so the first MoveNext moves to index 0.
			m_iPos = -1;
		}

		#region Interface Members

		public virtual object Current
		{
			get
			{
				return m_List[m_iPos];
			}
		}

		public virtual bool MoveNext()
		{
			m_iPos++;
			// An empty list gives false on the first call.
			if (m_iPos >= m_List.Count)
			{
				return false;
			}
			return true;
		}

		public virtual void Reset()
		{
			m_iPos = -1;
		}

		#endregion
	}
}
