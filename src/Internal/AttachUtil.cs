/*
 * Declares a sealed disposable class with four static flags that start as false; Dispose() runs
 * the disposing path, which calls a cleanup method with an empty body, and then suppresses
 * finalization.
 */
using System;

using EvnoTec.ZaldeLix;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// 附加处理相关类
    /// </summary>
    public sealed class AttachUtil : IDisposable
    {
        private static bool m_bISMUIDbxLoaded = false;

        private void CleanupUnmanagedResources()
        {
        }

        protected void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                this.CleanupUnmanagedResources();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Suppressing finalization after cleanup keeps the runtime from queuing this object
            // for a finalizer pass.
            GC.SuppressFinalize(this);
        }

        private static bool m_bIsPointCloudCrxLoaded = false;

        private static bool m_bIsPointCloudZrxLoaded = false;

        static bool m_bIsBIMUnderlayCrxLoaded = false;
        static bool m_bIsBIMUnderlayZrxLoaded = false;
    }
}
