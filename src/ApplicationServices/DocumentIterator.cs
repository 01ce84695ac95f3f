/*
 * Walks the application's open documents through a native iterator obtained from the document
 * manager, following the IEnumerator protocol. MoveNext drives the native step and done calls, and
 * Current wraps the native document at the current position. DeleteUnmanagedObject deletes the
 * native iterator. Reset is not supported, so enumerating again needs a new iterator.
 */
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
        /// Stays false until the first MoveNext. That call then reads the native iterator's
        /// starting position instead of stepping past it.
        /// </summary>
        private bool mbIsFirst = false;

        internal unsafe DocumentIterator ( )
            : base ( ( IntPtr ) Module1.zcDocManagerPtr ( )->newZcApDocumentIterator ( ), true )
        {
        }

        /// <summary>
        /// The first call stays on the first document; each later call steps once.
        /// </summary>
        public unsafe bool MoveNext ( )
        {
            if ( !this.mbIsFirst )
            {
                this.mbIsFirst = true;
            }
            else
            {
                this.GetImpObj ( )->step ( );
            }
            return !this.GetImpObj ( )->done ( );
        }

        public unsafe object Current
        {
            get
            {
                // Each read builds a managed Document through Document.Create for whatever the
                // native iterator points at now.
                return Document.Create ( this.GetImpObj ( )->document ( ) );
            }
        }

        protected override unsafe void DeleteUnmanagedObject ( )
        {
            NativeMethods.delete ( this.GetImpObj ( ), ( ulong ) sizeof ( ZcApDocumentIterator ) );
        }

        internal unsafe ZcApDocumentIterator* GetImpObj ( )
        {
            return ( ZcApDocumentIterator* ) this.UnmanagedObject.ToPointer ( );
        }

        /// <summary>
        /// Throws NotSupportedException, so a foreach that relies on rewinding must create a fresh
        /// iterator.
        /// </summary>
        public virtual void Reset ( )
        {
            throw new NotSupportedException ( );
        }
    }
}
