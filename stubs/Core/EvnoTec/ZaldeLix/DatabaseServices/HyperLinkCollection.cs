// Stand-in for the host's drawing database: the hyperlinks of an entity, in order.
using System.Collections;
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class HyperLinkCollection : IEnumerable
    {
        private readonly List<HyperLink> m_links;

        internal HyperLinkCollection(List<HyperLink> links)
        {
            m_links = links;
        }

        public int Count
        {
            get { return m_links.Count; }
        }

        public HyperLink this[int index]
        {
            get { return m_links[index]; }
        }

        public void Add(HyperLink link)
        {
            m_links.Add(link);
        }

        public void RemoveAt(int index)
        {
            m_links.RemoveAt(index);
        }

        public IEnumerator GetEnumerator()
        {
            return m_links.GetEnumerator();
        }
    }
}
