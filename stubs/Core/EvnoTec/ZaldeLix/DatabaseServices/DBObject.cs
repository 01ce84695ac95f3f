// Stand-in for the host's drawing database: the base of every object a drawing holds. An object
// belongs to a database once it is added to it (it then has an id, a handle and an owner); such an
// object is changed only while a transaction has it open for write, and an aborted transaction
// gives it back the state it had when the transaction opened it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public abstract class DBObject : Drawable
    {
        private Database m_database;
        private ObjectId m_objectId;
        private Handle m_handle;
        private ObjectId m_ownerId;
        private bool m_erased;
        private bool m_readEnabled;
        private bool m_writeEnabled;
        private ObjectId m_extensionDictionary;
        private List<TypedValue> m_xdata = new List<TypedValue>();

        protected unsafe DBObject()
        {
            Attach((IntPtr)NativeHeap.Alloc(this, 8), true);
        }

        protected internal DBObject(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Null until the object is added to a database.
        /// </summary>
        public ObjectId ObjectId
        {
            get { return m_objectId; }
        }

        public Handle Handle
        {
            get { return m_handle; }
        }

        /// <summary>
        /// The object's id, as ObjectId.
        /// </summary>
        public ObjectId Id
        {
            get { return m_objectId; }
        }

        public Database Database
        {
            get { return m_database; }
        }

        public ObjectId OwnerId
        {
            get { return m_ownerId; }
        }

        public bool IsErased
        {
            get { return m_erased; }
        }

        /// <summary>
        /// Erased, or owned by an object that is effectively erased.
        /// </summary>
        public bool IsEffectivelyErased
        {
            get
            {
                DBObject owner = Database.ObjectFromId(m_ownerId);
                return m_erased || (owner != null && owner.IsEffectivelyErased);
            }
        }

        /// <summary>
        /// An object not in a database can always be changed.
        /// </summary>
        public bool IsWriteEnabled
        {
            get { return m_database == null || m_writeEnabled; }
        }

        public bool IsReadEnabled
        {
            get { return m_database == null || m_readEnabled || m_writeEnabled; }
        }

        /// <summary>
        /// Added to its database by a transaction that has not ended yet.
        /// </summary>
        public bool IsNewObject
        {
            get { return m_database != null && m_database.TransactionState.IsNew(this); }
        }

        public void AssertWriteEnabled()
        {
            if (!IsWriteEnabled)
            {
                throw new Runtime.Exception(ErrorStatus.NotOpenForWrite);
            }
        }

        public void Erase()
        {
            Erase(true);
        }

        /// <summary>
        /// False takes the erase back.
        /// </summary>
        public void Erase(bool erasing)
        {
            AssertWriteEnabled();
            if (m_database == null)
            {
                throw new Runtime.Exception(ErrorStatus.NoDatabase);
            }
            m_erased = erasing;
        }

        /// <summary>
        /// Opens the object for write within the transaction that has it open for read.
        /// </summary>
        public void UpgradeOpen()
        {
            if (m_database == null || m_writeEnabled)
            {
                return;
            }
            if (!m_readEnabled)
            {
                throw new Runtime.Exception(ErrorStatus.NotOpenForWrite);
            }
            m_database.TransactionState.Upgrade(this);
        }

        public void DowngradeOpen()
        {
            if (m_database != null && m_writeEnabled)
            {
                m_writeEnabled = false;
                m_readEnabled = true;
            }
        }

        /// <summary>
        /// A resident object stays alive when its wrapper is disposed: it belongs to its database.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_database == null)
            {
                base.Dispose(disposing);
            }
        }

        protected internal override int SubSetAttributes(DrawableTraits traits)
        {
            return 0;
        }

        protected internal override bool SubWorldDraw(WorldDraw wd)
        {
            return true;
        }

        protected internal override void SubViewportDraw(ViewportDraw vd)
        {
        }


        /// <summary>
        /// The object's extension dictionary; null until CreateExtensionDictionary makes one.
        /// </summary>
        public ObjectId ExtensionDictionary
        {
            get { return m_extensionDictionary; }
        }

        /// <summary>
        /// Makes the object's extension dictionary, owned by the object, if it has none; the
        /// object must be in a database and open for write.
        /// </summary>
        public void CreateExtensionDictionary()
        {
            AssertWriteEnabled();
            if (m_database == null)
            {
                throw new Runtime.Exception(ErrorStatus.NoDatabase);
            }
            if (m_extensionDictionary.IsNull || m_extensionDictionary.IsErased)
            {
                m_extensionDictionary = m_database.AddObject(new DBDictionary(), m_objectId);
            }
        }

        /// <summary>
        /// The object's extended data: for each application, 1001 with its name, then its values.
        /// Setting needs the object open for write; an application's values replace those it had.
        /// </summary>
        public ResultBuffer XData
        {
            get { return m_xdata.Count == 0 ? null : new ResultBuffer(m_xdata.ToArray()); }
            set
            {
                AssertWriteEnabled();
                if (value == null)
                {
                    return;
                }
                List<TypedValue> values = new List<TypedValue>(value.AsArray());
                int start = 0;
                while (start < values.Count)
                {
                    if (values[start].TypeCode != 1001)
                    {
                        throw new Runtime.Exception(ErrorStatus.InvalidInput, "Extended data starts with an application name (1001)");
                    }
                    int end = start + 1;
                    while (end < values.Count && values[end].TypeCode != 1001)
                    {
                        end++;
                    }
                    RemoveXData((string)values[start].Value);
                    m_xdata.AddRange(values.GetRange(start, end - start));
                    start = end;
                }
            }
        }

        /// <summary>
        /// The application's extended data, starting with its 1001 name; null when it has none.
        /// </summary>
        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            int start = FindXData(applicationName);
            if (start < 0)
            {
                return null;
            }
            int end = start + 1;
            while (end < m_xdata.Count && m_xdata[end].TypeCode != 1001)
            {
                end++;
            }
            return new ResultBuffer(m_xdata.GetRange(start, end - start).ToArray());
        }

        private int FindXData(string applicationName)
        {
            return m_xdata.FindIndex(v => v.TypeCode == 1001 && string.Equals((string)v.Value, applicationName, StringComparison.OrdinalIgnoreCase));
        }

        private void RemoveXData(string applicationName)
        {
            int start = FindXData(applicationName);
            if (start >= 0)
            {
                int end = start + 1;
                while (end < m_xdata.Count && m_xdata[end].TypeCode != 1001)
                {
                    end++;
                }
                m_xdata.RemoveRange(start, end - start);
            }
        }

        /// <summary>
        /// Erases the object without the checks of Erase, as the database does.
        /// </summary>
        internal void SetErased(bool erased)
        {
            m_erased = erased;
        }
        #region the database's side
        /// <summary>
        /// Makes the object a member of the database under the id and handle, owned by the owner.
        /// </summary>
        internal void SetResident(Database database, ObjectId id, Handle handle, ObjectId ownerId)
        {
            m_database = database;
            m_objectId = id;
            m_handle = handle;
            m_ownerId = ownerId;
            AutoDelete = false;
        }

        internal void SetOwner(ObjectId ownerId)
        {
            m_ownerId = ownerId;
        }

        /// <summary>
        /// Removes the object from its database, as an aborted transaction does with the objects it
        /// added; its id then names an erased object of no database.
        /// </summary>
        internal void SetRemoved()
        {
            m_database = null;
            m_erased = true;
            m_readEnabled = false;
            m_writeEnabled = false;
        }

        internal void SetOpen(OpenMode mode)
        {
            if (mode == OpenMode.ForWrite)
            {
                m_writeEnabled = true;
            }
            m_readEnabled = true;
        }

        internal void SetClosed()
        {
            m_readEnabled = false;
            m_writeEnabled = false;
        }

        /// <summary>
        /// The object's own state (the fields of its kind, its owner and its erase flag), to be
        /// given back by RestoreState; lists are copied.
        /// </summary>
        internal object[] SaveState()
        {
            List<FieldInfo> fields = StateFields(GetType());
            object[] state = new object[fields.Count];
            for (int i = 0; i < fields.Count; i++)
            {
                object value = fields[i].GetValue(this);
                IList list = value as IList;
                state[i] = list != null && !(value is Array) ? Activator.CreateInstance(value.GetType(), list) : value;
            }
            return state;
        }

        internal void RestoreState(object[] state)
        {
            List<FieldInfo> fields = StateFields(GetType());
            for (int i = 0; i < fields.Count; i++)
            {
                fields[i].SetValue(this, state[i]);
            }
        }

        private static readonly Dictionary<Type, List<FieldInfo>> s_stateFields = new Dictionary<Type, List<FieldInfo>>();

        private static List<FieldInfo> StateFields(Type type)
        {
            List<FieldInfo> fields;
            if (!s_stateFields.TryGetValue(type, out fields))
            {
                fields = new List<FieldInfo>();
                for (Type t = type; t != typeof(DBObject); t = t.BaseType)
                {
                    fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                }
                fields.Add(typeof(DBObject).GetField("m_ownerId", BindingFlags.Instance | BindingFlags.NonPublic));
                fields.Add(typeof(DBObject).GetField("m_erased", BindingFlags.Instance | BindingFlags.NonPublic));
                fields.Add(typeof(DBObject).GetField("m_extensionDictionary", BindingFlags.Instance | BindingFlags.NonPublic));
                fields.Add(typeof(DBObject).GetField("m_xdata", BindingFlags.Instance | BindingFlags.NonPublic));
                s_stateFields.Add(type, fields);
            }
            return fields;
        }

        /// <summary>
        /// The DXF name of the object's kind ("LINE", "INSERT", "LAYER", ...); for kinds the host
        /// does not know, the class name in capitals.
        /// </summary>
        internal virtual string DxfName
        {
            get { return GetType().Name.ToUpperInvariant(); }
        }

        /// <summary>
        /// The object's data as DXF group codes, which selection filters test: 0 its kind, 5 its
        /// handle, then what each kind adds.
        /// </summary>
        internal virtual void AddDxfValues(List<TypedValue> values)
        {
            values.Add(new TypedValue(0, DxfName));
            values.Add(new TypedValue(5, m_handle.ToString()));
        }
        #endregion
    
        /// <summary>
        /// The transaction ObjectId.Open opened the object in; Close commits it.
        /// </summary>
        internal Transaction OpenedBy;

        public void Close()
        {
            Transaction transaction = OpenedBy;
            OpenedBy = null;
            if (transaction != null)
            {
                transaction.Commit();
                transaction.Dispose();
            }
        }
}
}
