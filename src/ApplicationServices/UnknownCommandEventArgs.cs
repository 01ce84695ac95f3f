/*
 * Passes handlers the global name of a command that was not recognized. The internal constructor
 * fixes the name, and GlobalCommandName reads it.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class UnknownCommandEventArgs : EventArgs
    {
        private String mglobalCmdName;

        internal UnknownCommandEventArgs ( String globalCmdName )
        {
            mglobalCmdName = globalCmdName;
        }

        public String GlobalCommandName
        {
            get
            {
                return mglobalCmdName;
            }
        }
    }
}
