using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// Arguments that name the system variable concerned.
    /// </summary>
    public sealed class SystemVariableChangedEventArgs : EventArgs
    {
        private String mName;
        private bool mbChanged;

        internal SystemVariableChangedEventArgs ( String name, bool changed )
        {
            mName = name;
            mbChanged = changed;
        }

        public String Name
        {
            get
            {
                return mName;
            }
        }

        /// <summary>
        /// False when the host could not set the variable.
        /// </summary>
        public bool Changed
        {
            get
            {
                return mbChanged;
            }
        }
    }
}
