/*
 * A stateless disposable type. Dispose() calls Dispose(true), which runs an empty Cleanup, and
 * then suppresses finalization. Subclasses can extend this by overriding Dispose(bool).
 */
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.DatabaseServices;
namespace EvnoTec.ZaldeLix.EditorInput
{
    public class SelectionSetUniformInfos :
        IDisposable
    {
        void Cleanup()
        {
        }
        public SelectionSetUniformInfos()
        {
        }
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Cleanup();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
