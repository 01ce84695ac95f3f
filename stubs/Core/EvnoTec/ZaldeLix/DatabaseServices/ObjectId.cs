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

        /// <summary>
        /// Names an object that is in its database.
        /// </summary>
        public bool IsValid
        {
            get
            {
                DBObject obj = Database.ObjectFromId(this);
                return obj != null && obj.Database != null;
            }
        }

        /// <summary>
        /// The object is erased, or was taken out of its database.
        /// </summary>
        public bool IsErased
        {
            get
            {
                DBObject obj = Database.ObjectFromId(this);
                return obj != null && obj.IsErased;
            }
        }

        public bool IsEffectivelyErased
        {
            get
            {
                DBObject obj = Database.ObjectFromId(this);
                return obj != null && obj.IsEffectivelyErased;
            }
        }

        /// <summary>
        /// The objects of a database stay in memory while it is open.
        /// </summary>
        public bool IsResident
        {
            get { return Database.ObjectFromId(this) != null; }
        }

        /// <summary>
        /// The runtime class of the object's kind; null for a null id.
        /// </summary>
        public Runtime.RXClass ObjectClass
        {
            get
            {
                DBObject obj = Database.ObjectFromId(this);
                return obj == null ? null : Runtime.RXObject.GetClass(obj.GetType());
            }
        }

        public Handle Handle
        {
            get
            {
                DBObject obj = Database.ObjectFromId(this);
                return obj == null ? new Handle(0) : obj.Handle;
            }
        }

        /// <summary>
        /// The database the object was first made in; the host does not move objects between
        /// databases, so this is its database.
        /// </summary>
        public Database OriginalDatabase
        {
            get { return Database; }
        }

        public Database Database
        {
            get
            {
                DBObject obj = Database.ObjectFromId(this);
                return obj == null ? null : obj.Database;
            }
        }

        /// <summary>
        /// Opens the object in the innermost transaction of its database.
        /// </summary>
        public DBObject GetObject(OpenMode mode)
        {
            return GetObject(mode, false, false);
        }

        public DBObject GetObject(OpenMode mode, bool openErased)
        {
            return GetObject(mode, openErased, false);
        }

        public DBObject GetObject(OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
        {
            Database database = Database;
            if (database == null)
            {
                throw new Runtime.Exception(IsNull ? Runtime.ErrorStatus.NullObjectId : Runtime.ErrorStatus.WasErased);
            }
            return database.TransactionManager.GetObject(this, mode, openErased, forceOpenOnLockedLayer);
        }
    
        /// <summary>
        /// Opens the object outside the caller's transactions: in one of its own, which the
        /// object's Close ends.
        /// </summary>
        public DBObject Open(OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
        {
            Database database = Database;
            if (database == null)
            {
                throw new Runtime.Exception(IsNull ? Runtime.ErrorStatus.NullObjectId : Runtime.ErrorStatus.WasErased);
            }
            Transaction transaction = database.TransactionManager.StartTransaction();
            DBObject obj = database.TransactionManager.GetObject(this, mode, openErased, forceOpenOnLockedLayer);
            obj.OpenedBy = transaction;
            return obj;
        }
}
}
