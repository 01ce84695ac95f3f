/*
 * Implements the standard dispose pattern: the public Dispose calls Dispose(true), which calls
 * clear, then suppresses finalization.
 */
using System;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    public class BlockLibraryInterop : IDisposable
    {
        #region ManagedInterop Members

        public BlockLibraryInterop()
        {
        }

        private void clear()
        {
        }
        #endregion
        #region Dispose
        /// <summary>
        ///Dispose the object
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // clear runs only when disposing is true, which is the case on an explicit Dispose
            // call.
            if (disposing)
                clear();
        }
        /// <summary>
        ///Dispose the object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime that no finalizer call is needed once cleanup has run.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
