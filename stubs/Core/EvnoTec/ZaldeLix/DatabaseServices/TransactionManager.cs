// Stand-in for the host's drawing database: the manager of a database's transactions.
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class TransactionManager : DisposableWrapper
    {
        protected internal TransactionManager(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        private unsafe ZcTransactionManager* Native
        {
            get { return (ZcTransactionManager*)UnmanagedObject.ToPointer(); }
        }

        /// <summary>
        /// A new transaction, nested in the active ones.
        /// </summary>
        public virtual unsafe Transaction StartTransaction()
        {
            return new Transaction((IntPtr)Native->startTransaction(), true);
        }

        public unsafe int NumberOfActiveTransactions
        {
            get { return Native->numActiveTransactions(); }
        }

        /// <summary>
        /// The innermost active transaction; null when none is active.
        /// </summary>
        public unsafe Transaction TopTransaction
        {
            get
            {
                ZcTransaction* top = Native->topTransaction();
                return top == null ? null : new Transaction((IntPtr)top, false);
            }
        }

        protected override void DeleteUnmanagedObject()
        {
        }
    }
}
