// Stand-in for the host's drawing database: the handle of an object, unique and lasting within its
// drawing, written in hexadecimal.
using System;
using System.Globalization;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public struct Handle : IEquatable<Handle>
    {
        private readonly long m_value;

        public Handle(long value)
        {
            m_value = value;
        }

        public long Value
        {
            get { return m_value; }
        }

        public static bool operator ==(Handle a, Handle b)
        {
            return a.m_value == b.m_value;
        }

        public static bool operator !=(Handle a, Handle b)
        {
            return a.m_value != b.m_value;
        }

        public bool Equals(Handle other)
        {
            return m_value == other.m_value;
        }

        public override bool Equals(object obj)
        {
            return obj is Handle && ((Handle)obj).m_value == m_value;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        /// <summary>
        /// Upper-case hexadecimal without leading zeros, as the CAD shows handles.
        /// </summary>
        public override string ToString()
        {
            return m_value.ToString("X", CultureInfo.InvariantCulture);
        }
    }
}
