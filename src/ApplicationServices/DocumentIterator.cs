using System;
using System.Collections;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    [Wrapper ( "ZcApDocumentIterator" )]
    internal partial class DocumentIterator : DisposableWrapper, IEnumerator
    {
        /// <summary>
        /// Starts false.
        /// </summary>
        private bool mbIsFirst = false;

        internal unsafe ZcApDocumentIterator* GetImpObj ( )
        {
            return ( ZcApDocumentIterator* ) this.UnmanagedObject.ToPointer ( );
        }

        /// <summary>
        /// Always throws NotSupportedException, so an enumeration cannot be restarted through this
        /// iterator.
        /// </summary>
        public virtual void Reset ( )
        {
            throw new NotSupportedException ( );
        }
    }
}
