using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// Arguments raised before the application quits. Starts false and can only be set, so one handler's veto stands whatever later handlers do.
    /// </summary>
    public sealed class BeginQuitEventArgs : EventArgs
    {
        private bool mbIsVeto;

        internal BeginQuitEventArgs()
        {
            mbIsVeto = false;
        }

        public void Veto()
        {
            mbIsVeto = true;
        }

        internal bool IsVetoed
        {
            get
            {
                return mbIsVeto;
            }
        }
    }
}
