/*
 * Passes a destroyed document's name to handlers. The name is stored at construction and exposed
 * as a FileName string, not a Document.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class DocumentDestroyedEventArgs : EventArgs
    {
        private String mDocName;

        internal DocumentDestroyedEventArgs ( String docName )
        {
            mDocName = docName;
        }

        public String FileName
        {
            get
            {
                return mDocName;
            }
        }
    }
}
