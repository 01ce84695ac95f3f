// Stand-in for the host's drawing database: a list of typed values, as held in a native resbuf chain.
using System;
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class ResultBuffer : IEnumerable<TypedValue>
    {
        private readonly List<TypedValue> m_values = new List<TypedValue>();

        public ResultBuffer()
        {
        }

        public ResultBuffer(params TypedValue[] values)
        {
            m_values.AddRange(values);
        }

        /// <summary>
        /// Reads the native resbuf chain at the pointer.
        /// </summary>
        public static unsafe ResultBuffer Create(IntPtr unmanagedPointer, bool autoDelete)
        {
            return new ResultBuffer(resbuf.Values((resbuf*)unmanagedPointer.ToPointer()));
        }

        public void Add(TypedValue value)
        {
            m_values.Add(value);
        }

        public TypedValue[] AsArray()
        {
            return m_values.ToArray();
        }

        public IEnumerator<TypedValue> GetEnumerator()
        {
            return m_values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
