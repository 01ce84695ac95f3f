/*
 * Steps through a list of multi-document window collections for non-generic enumeration. It keeps
 * one position that starts before the first item; MoveNext advances it and Reset puts it back
 * there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// 文档窗口集合迭代器
    /// </summary>    
    internal class DocumentWindowCollectionManagerIterator : IEnumerator
    {
        internal DocumentWindowCollectionManagerIterator(List<MultiDocWindowCollection> list)
        {
            m_List = list;
            m_iPos = -1;
        }

        /// <summary>
        /// Reading before the first MoveNext, or after MoveNext has returned false, indexes the
        /// list out of range and throws.
        /// </summary>
        public virtual object Current { get { return m_List[m_iPos]; } }
        public virtual bool MoveNext()
        {
            m_iPos++;
            return (m_iPos < m_List.Count);
        }
        public virtual void Reset()
        {
            m_iPos = -1;
        }
        private int m_iPos; //当前指向的窗口集合在列表中的index
        private List<MultiDocWindowCollection> m_List; //存储着所有文档窗口集合
    }
}
