/*
 * Releases the native resource library through DestroyRes, following the standard dispose pattern.
 */
using System;

namespace EvnoTec.ZaldeLix.Runtime
{
    partial class ZwResourceCPP : ZwRibbonResource,IDisposable
    {
        protected unsafe HINSTANCE__* mhLib;

        private void ReleaseResources()
        {
            DestroyRes();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DestroyRes();
            }
        }

        public void Dispose()
        {
            // DestroyRes runs only on this explicit path, and finalization is then suppressed
            // because the cleanup is already done.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    } 
}
