// Stand-in for the host's drawing database: the id of an object in an open database.
using System;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public struct ObjectId : IComparable<ObjectId>
    {
        private IntPtr m_id;

        public ObjectId(IntPtr id)
        {
            m_id = id;
        }

        public static ObjectId Null
        {
            get { return new ObjectId(IntPtr.Zero); }
        }

        public IntPtr OldIdPtr
        {
            get { return m_id; }
        }

        public bool IsNull
        {
            get { return m_id == IntPtr.Zero; }
        }

        public int CompareTo(ObjectId other)
        {
            return m_id.ToInt64().CompareTo(other.m_id.ToInt64());
        }

        public static bool operator ==(ObjectId a, ObjectId b)
        {
            return a.m_id == b.m_id;
        }

        public static bool operator !=(ObjectId a, ObjectId b)
        {
            return a.m_id != b.m_id;
        }

        public override bool Equals(object obj)
        {
            return obj is ObjectId && ((ObjectId)obj).m_id == m_id;
        }

        public override int GetHashCode()
        {
            return m_id.GetHashCode();
        }

        public override string ToString()
        {
            return "(" + m_id.ToInt64() + ")";
        }
    }
}
