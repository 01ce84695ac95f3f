/*
 * Carries a command's global name to event handlers. The name is fixed when the object is built
 * and read back through GlobalCommandName.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class CommandEventArgs : EventArgs
    {
        private String mGlobalCmdName;

        internal CommandEventArgs ( String globalCmdName )
        {
            mGlobalCmdName = globalCmdName;
        }

        /// <summary>
        /// This constructor leaves the name null.
        /// </summary>
        public CommandEventArgs()
        {

        }

        public String GlobalCommandName
        {
            get
            {
                return mGlobalCmdName;
            }
        }
    }
}
