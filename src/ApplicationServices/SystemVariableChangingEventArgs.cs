/*
 * Event data naming a system variable; the name is fixed by the internal constructor and can only
 * be read through Name.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// Arguments that name the system variable concerned.
    /// </summary>
    public sealed class SystemVariableChangingEventArgs : EventArgs
    {
        private String mName;

        internal SystemVariableChangingEventArgs ( String name )
        {
            // Stored exactly as given, with no null or empty check.
            mName = name;
        }

        public String Name
        {
            get
            {
                return mName;
            }
        }
    }
}
