// Stand-in for the host's drawing database: a transaction, a wrapper around a native transaction of
// a database. Objects are opened through it; Commit keeps their changes, Abort (or Dispose without
// Commit) takes them back.
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class Transaction : DisposableWrapper
    {
        private TransactionManager m_manager;

        protected internal unsafe Transaction(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
            HostTransaction host = Host;
            if (host != null && host.Wrapper == null)
            {
                host.Wrapper = this;
            }
        }

        private unsafe HostTransaction Host
        {
            get { return UnmanagedObject == IntPtr.Zero ? null : ((ZcTransaction*)UnmanagedObject.ToPointer())->Host; }
        }

        private HostTransaction Active
        {
            get
            {
                HostTransaction host = Host;
                if (host == null || host.Ended)
                {
                    throw new Runtime.Exception(ErrorStatus.InvalidInput, "The transaction has ended");
                }
                return host;
            }
        }

        public virtual unsafe TransactionManager TransactionManager
        {
            get
            {
                if (m_manager == null)
                {
                    m_manager = new TransactionManager((IntPtr)Active.Manager.Native, false);
                }
                return m_manager;
            }
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return Active.GetObject(id, mode, false, false);
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            return Active.GetObject(id, mode, openErased, false);
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
        {
            return Active.GetObject(id, mode, openErased, forceOpenOnLockedLayer);
        }

        /// <summary>
        /// Makes an object just added to the database part of the transaction (with add false,
        /// takes it out of the database).
        /// </summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            Active.AddNewlyCreated(obj, add);
        }

        public virtual void Commit()
        {
            Active.End(true);
        }

        public virtual void Abort()
        {
            Active.End(false);
        }

        /// <summary>
        /// A transaction disposed before Commit aborts.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            HostTransaction host = Host;
            if (disposing && host != null && !host.Ended)
            {
                host.End(false);
            }
            base.Dispose(disposing);
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            NativeHeap.Free(UnmanagedObject.ToPointer());
        }
    }
}
