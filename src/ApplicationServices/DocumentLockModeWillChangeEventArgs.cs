/*
 * Describes a pending lock mode change on one document. It carries MyCurrentMode and MyNewMode
 * plus a separate CurrentMode, together with the document and the global command name. The
 * internal constructor sets all five values once, and properties expose them read-only.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class DocumentLockModeWillChangeEventArgs : EventArgs
    {
        private DocumentLockMode mCurLockMode;
        private Document mDoc;
        private String mGlobalCmdName;
        private DocumentLockMode mMyCurLockMode;
        private DocumentLockMode mMyNewLockMode;

        /// <summary>
        /// The order is the My current mode, then the My new mode, then the plain current mode. All
        /// three share one type, so swapping them compiles but mislabels the values handlers see.
        /// </summary>
        internal DocumentLockModeWillChangeEventArgs ( DocumentLockMode myCurLockMode, DocumentLockMode myNewLockMode, DocumentLockMode curLockMode, Document doc, String globalCmdName )
        {
            mMyCurLockMode = myCurLockMode;
            mMyNewLockMode = myNewLockMode;
            mCurLockMode = curLockMode;
            mDoc = doc;
            mGlobalCmdName = globalCmdName;
        }

        public DocumentLockMode CurrentMode
        {
            get
            {
                return mCurLockMode;
            }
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

        public DocumentLockMode MyCurrentMode
        {
            get
            {
                return mMyCurLockMode;
            }
        }

        public DocumentLockMode MyNewMode
        {
            get
            {
                return mMyNewLockMode;
            }
        }
    }
}
