// Stand-in for the Jet OLE DB server: the parameters of a command, bound in the order they were added.
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.OleDb32
{
    internal sealed class JetParameterCollection : IOleDbParameterCollection
    {
        private readonly List<JetParameter> m_items = new List<JetParameter>();

        internal int Count
        {
            get { return m_items.Count; }
        }

        internal JetParameter this[int index]
        {
            get { return m_items[index]; }
        }

        public IOleDbParameter Add(string bstrParameterName, int lOleDbType)
        {
            return AddParam(new JetParameter(bstrParameterName, lOleDbType));
        }

        public IOleDbParameter AddParam(IOleDbParameter pOleDbParam)
        {
            m_items.Add((JetParameter)pOleDbParam);
            return pOleDbParam;
        }
    }
}
