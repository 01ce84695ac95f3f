// Stand-in for the host's drawing database: a database's transaction manager, a wrapper around the
// native manager that holds the database's transactions.
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class TransactionManager : RXObject
    {
        protected internal TransactionManager(IntPtr unmanagedObject, bool autoDelete)
            : base(unmanagedObject, autoDelete)
        {
        }

        private unsafe HostTransactionManager Host
        {
            get { return ((ZcTransactionManager*)UnmanagedObject.ToPointer())->Host; }
        }

        /// <summary>
        /// A new transaction inside the ones active.
        /// </summary>
        public virtual unsafe Transaction StartTransaction()
        {
            HostTransaction transaction = Host.Start();
            return new Transaction((IntPtr)transaction.Native, true);
        }

        /// <summary>
        /// A transaction that opens and closes objects as it goes; the host's transactions
        /// already do, so it is a transaction like the others.
        /// </summary>
        public virtual Transaction StartOpenCloseTransaction()
        {
            return StartTransaction();
        }

        /// <summary>
        /// The innermost active transaction; null when none is.
        /// </summary>
        public virtual Transaction TopTransaction
        {
            get
            {
                HostTransaction top = Host.Top;
                return top == null ? null : top.Wrapper;
            }
        }

        public int NumberOfActiveTransactions
        {
            get { return Host.Count; }
        }

        /// <summary>
        /// Opens the object in the innermost transaction; without one, throws.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return GetObject(id, mode, false, false);
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            return GetObject(id, mode, openErased, false);
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
        {
            HostTransaction top = Host.Top;
            if (top == null)
            {
                throw new Runtime.Exception(ErrorStatus.NoActiveTransactions);
            }
            return top.GetObject(id, mode, openErased, forceOpenOnLockedLayer);
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            HostTransaction top = Host.Top;
            if (top == null)
            {
                throw new Runtime.Exception(ErrorStatus.NoActiveTransactions);
            }
            top.AddNewlyCreated(obj, add);
        }

        /// <summary>
        /// The native manager belongs to its database.
        /// </summary>
        protected override void DeleteUnmanagedObject()
        {
        }
    }
}
