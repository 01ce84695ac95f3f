using System;
using System.Runtime.InteropServices; //- for marshalling

namespace EvnoTec.ZaldeLix.Internal
{
    ///<summary>
    /// Command pipe for sending commands to ZRC through the command sequencer.
    ///</summary>
    public class CommandPiper : IDisposable
    {
        /// <summary>
        /// Unmanaged command pipe; ownership is released through Dispose.
        /// </summary>
        private unsafe ZcApCommandPiper* m_pCommandPiper;

        /// <summary>
        /// Values are fixed from 0 to 3 so they match the unmanaged side when passed as integers.
        /// </summary>
        public enum VPType
        {
            kVPNone = 0,
            kVPCurrent = 1,
            kVPAll = 2,
            kVPAllButCurrent = 3
        }

        ///<summary>
        /// Constructor for CommandPiper
        ///</summary>
        public CommandPiper(int layerMgrCtrlId, [MarshalAs(UnmanagedType.U1)] bool bInRibbon)
        {
        }

        ///<summary>
        /// Default contstructor for CommandPiper
        ///</summary>
        public CommandPiper()
        {
        }

        private void ReleaseCommandPiper()
        {
        }

        #region IDisposable
        /// <summary>
        /// The suppress attributes sit above the doc comments, so those summaries do not attach to
        /// the methods.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        ///<summary>
        /// Dispose 
        ///</summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Release happens only on explicit disposal; there is no finalizer, so an undisposed
            // instance never releases its pipe.
            if (disposing)
            {
                ReleaseCommandPiper();
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2223:MembersShouldDifferByMoreThanReturnType")]
        ///<summary>
        /// dispose and suppress finalization
        ///</summary>
        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize keeps the pattern correct if a subclass adds a finalizer.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
