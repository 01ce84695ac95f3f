// Stand-in for the host's drawing database: a transaction; disposing one that was not committed
// aborts it.
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class Transaction : DisposableWrapper
    {
        protected internal Transaction(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        private unsafe ZcTransaction* Native
        {
            get { return (ZcTransaction*)UnmanagedObject.ToPointer(); }
        }

        /// <summary>
        /// Only the innermost active transaction can end.
        /// </summary>
        public virtual unsafe void Commit()
        {
            Interop.Check(Native->commit());
        }

        public virtual unsafe void Abort()
        {
            Interop.Check(Native->abort());
        }

        public virtual unsafe TransactionManager TransactionManager
        {
            get { return new TransactionManager((IntPtr)Native->transactionManager(), false); }
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            if (Native->isActive())
            {
                Native->abort();
            }
        }
    }
}
