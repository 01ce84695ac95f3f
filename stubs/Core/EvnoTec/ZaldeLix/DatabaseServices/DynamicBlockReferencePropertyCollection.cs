// Stand-in for the host's drawing database: the dynamic properties of a dynamic block reference,
// in the order the block defines them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class DynamicBlockReferencePropertyCollection : IEnumerable, IDisposable
    {
        private readonly List<DynamicBlockReferenceProperty> m_properties;

        internal DynamicBlockReferencePropertyCollection(List<DynamicBlockReferenceProperty> properties)
        {
            m_properties = properties;
        }

        public int Count
        {
            get { return m_properties.Count; }
        }

        public DynamicBlockReferenceProperty this[int index]
        {
            get { return m_properties[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_properties.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }
}
