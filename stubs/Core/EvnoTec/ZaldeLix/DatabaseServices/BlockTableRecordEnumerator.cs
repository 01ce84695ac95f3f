// Stand-in for the host's drawing database: walks the ids of a block's entities.
using System.Collections;
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    /// <summary>
    /// Steps an index from -1 through the id list given at creation.
    /// </summary>
    public sealed class BlockTableRecordEnumerator : IEnumerator
    {
        private readonly List<ObjectId> m_ids;
        private int m_index = -1;

        internal BlockTableRecordEnumerator(List<ObjectId> ids)
        {
            m_ids = ids;
        }

        public ObjectId Current
        {
            get { return m_ids[m_index]; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            return ++m_index < m_ids.Count;
        }

        public void Reset()
        {
            m_index = -1;
        }
    }
}
