/*
 * Specializes the database transaction manager for the application layer by wrapping a native
 * transaction manager. StartTransaction wraps each native transaction in AppTransaction, which
 * stores this manager and returns it from its TransactionManager property. DeleteUnmanagedObject
 * is empty, so disposing this wrapper leaves the native manager in place.
 */
using System;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    [Wrapper("ZcTransactionManager")]
    public sealed class TransactionManager : EvnoTec.ZaldeLix.DatabaseServices.TransactionManager
    {
        #region 构造函数
        internal unsafe ZcTransactionManager* GetImpObj ( )
        {
            return ( ZcTransactionManager* ) this.UnmanagedObject.ToPointer ( );
        }


        internal TransactionManager ( IntPtr unmanagedObject, bool bAutoDelete )
            : base ( unmanagedObject, bAutoDelete )
        { }

        #endregion

        protected sealed override void DeleteUnmanagedObject ( )
        { }

        /// <summary>
        /// Transactions started here report this manager as their owner.
        /// </summary>
        public override unsafe EvnoTec.ZaldeLix.DatabaseServices.Transaction StartTransaction ( )
        {
            // Each new native transaction goes to AppTransaction with autoDelete set to true.
            return new AppTransaction ( ( IntPtr ) this.GetImpObj ( )->startTransaction ( ), true, this );
        }


    }


    internal sealed class AppTransaction : EvnoTec.ZaldeLix.DatabaseServices.Transaction
    {
        /// <summary>
        /// Set once in the constructor and returned by the TransactionManager override, in place of
        /// what the base class would report.
        /// </summary>
        private TransactionManager mTransMngr;

        protected internal AppTransaction ( IntPtr unmanagedPointer, bool autoDelete, TransactionManager mgr )
            : base ( unmanagedPointer, autoDelete )
        {
            mTransMngr = mgr;
        }

        /// <summary>
        /// Commit only forwards to the base implementation.
        /// </summary>
        public sealed override void Commit ( )
        {
            base.Commit ( );
        }

        public override EvnoTec.ZaldeLix.DatabaseServices.TransactionManager TransactionManager
        {
            get
            {
                return mTransMngr;
            }
        }


    }

}
