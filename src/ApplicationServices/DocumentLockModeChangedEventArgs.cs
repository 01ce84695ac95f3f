/*
 * Holds a document lock-mode change, filled once by the internal constructor and read through
 * get-only properties; the veto flag is its one mutable part, which handlers can set but never
 * clear, and only code in this assembly can read it.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// Arguments for a lock-mode change that has taken place, with the same data as the pending
    /// change. A handler can still veto it.
    /// </summary>
    public sealed class DocumentLockModeChangedEventArgs : EventArgs
    {
        private DocumentLockMode mCurLockMode;
        private Document mDoc;
        private String mGlobalCmdName;
        private DocumentLockMode mMyCurLockMode;
        private DocumentLockMode mMyNewLockMode;
        /// <summary>
        /// The constructor leaves this at false, so an event that no handler vetoes reads as not
        /// vetoed.
        /// </summary>
        private bool mbIsVeto;

        /// <summary>
        /// The caller's own current and new modes come before the document's current mode, an order
        /// unlike the fields above.
        /// </summary>
        internal DocumentLockModeChangedEventArgs ( DocumentLockMode myCurLockMode, DocumentLockMode myNewLockMode, DocumentLockMode curLockMode, Document doc, String globalCmdName )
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

        /// <summary>
        /// Only sets the flag, so a later handler cannot undo an earlier veto.
        /// </summary>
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
