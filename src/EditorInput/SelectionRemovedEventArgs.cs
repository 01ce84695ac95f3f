/*
 * Event data for objects dropped from a selection. It wraps the removed ids and the remaining ids
 * as two marshalled selection sets that share one service pointer, and exposes the flags cast to
 * SelectionFlags. The sets are released only through the public Dispose, because Dispose(false)
 * does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Holds two marshalled selection sets: the objects just removed and the selection that is
    /// left. Dispose releases both and clears the service pointer, so neither set should be used
    /// after that.
    /// </summary>
    public sealed class SelectionRemovedEventArgs : EventArgs, IDisposable
    {
        internal unsafe SelectionRemovedEventArgs(
            int ssetFlags,
            ZcEdSelectionSetService* ssetService,
            Cd_ObjectId* objIds,
            Cd_ObjectId* removedIds)
        {
            // The last argument is the only difference between the two sets: true for the removed
            // ids and false for the remaining selection.
            mSSetRemoved = new SelectionSetEventContextMarshalled(removedIds, ssetService, true);
            mSelFlags = (SelectionFlags)ssetFlags;
            mSSetEventCtxt = new SelectionSetEventContextMarshalled(objIds, ssetService, false);
            mSSetService = ssetService;
        }

        private unsafe void ReleaseResources()
        {
            // Both sets are disposed before the shared service pointer is cleared, and the null
            // checks skip any set that is absent.
            IDisposable disposable = mSSetRemoved;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            IDisposable disposable2 = mSSetEventCtxt;
            if (disposable2 != null)
            {
                disposable2.Dispose();
            }
            mSSetService = null;
        }

        public SelectionSet RemovedObjects
        {
            get { return this.mSSetRemoved; }
        }

        public SelectionFlags Flags
        {
            get { return mSelFlags; }
        }

        public SelectionSet Selection
        {
            get { return this.mSSetEventCtxt; }
        }

        // Member variables...
        private SelectionSetEventContextMarshalled mSSetRemoved;
        private SelectionFlags mSelFlags;
        private SelectionSetEventContextMarshalled mSSetEventCtxt;
        unsafe private ZcEdSelectionSetService* mSSetService;

        /// <summary>
        /// The bool is marshalled as a single byte, and only the disposing path releases anything.
        /// </summary>
        private void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);

            // SuppressFinalize stops the runtime from finalizing an object whose resources are
            // already released.
            GC.SuppressFinalize(this);
        }
    }
}
