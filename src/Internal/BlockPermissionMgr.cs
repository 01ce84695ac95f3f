/*
 * Provides one lazily created shared manager: the Instance getter builds an object on first access
 * and hands back that same object afterwards. The authorization check returns false in every case,
 * and disposal calls an empty cleanup method before suppressing finalization.
 */
using System;

using EvnoTec.ZaldeLix;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.Runtime;
using Microsoft.Win32;

namespace EvnoTec.ZaldeLix.Internal
{
    public class BlockPermissionMgr : IDisposable
    {
        private static BlockPermissionMgr m_mgdPermissionMgr = null;
        public BlockPermissionMgr()
        {
        }

        static public BlockPermissionMgr Instance
        {
            get
            {
                // The first read finds the field null and creates the instance; every later read
                // returns the stored object.
                if (null == m_mgdPermissionMgr)
                {
                    m_mgdPermissionMgr = new BlockPermissionMgr();
                }
                return m_mgdPermissionMgr;
            }
        }

        private void CleanupUnmanagedResources()
        {
        }

        bool isAuthorized()
        {
            return false;
        }
        /// <summary>
        /// Because this is virtual, a subclass may override it, and the public Dispose reaches that
        /// override through this call.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                CleanupUnmanagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
