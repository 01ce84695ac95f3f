/*
 * Tells handlers which document had a lock mode change vetoed and under which global command name.
 * The internal constructor fixes both values.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class DocumentLockModeChangeVetoedEventArgs : EventArgs
    {
        private Document mDoc;
        private String mGlobalCmdName;

        /// <summary>
        /// The arguments come in this order: command name first, then document.
        /// </summary>
        internal DocumentLockModeChangeVetoedEventArgs ( String globalCmdName, Document doc )
        {
            mGlobalCmdName = globalCmdName;
            mDoc = doc;
        }

        public Document Document
        {
            get
            {
                return mDoc;
            }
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
