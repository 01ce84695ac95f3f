// Stand-in for the host's drawing database: an object that holds application data as typed
// values, kept in dictionaries (an extension dictionary, the named objects dictionary).
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class Xrecord : DBObject
    {
        private List<TypedValue> m_data = new List<TypedValue>();

        public Xrecord()
        {
        }

        /// <summary>
        /// A copy of the values; setting needs the record open for write.
        /// </summary>
        public ResultBuffer Data
        {
            get { return new ResultBuffer(m_data.ToArray()); }
            set
            {
                AssertWriteEnabled();
                m_data = value == null ? new List<TypedValue>() : new List<TypedValue>(value.AsArray());
            }
        }

        internal override string DxfName
        {
            get { return "XRECORD"; }
        }
    }
}
