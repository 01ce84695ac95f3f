using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// Arguments raised before all documents close. Starts false and can only be set, so one handler's veto stands whatever later handlers do.
    /// </summary>
    public sealed class BeginCloseAllEventArgs : EventArgs
    {
        private bool mbIsVeto;

        internal BeginCloseAllEventArgs()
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
