/*
 * Wraps the Document an event concerns. Only code in this assembly can build it, and handlers read
 * the same document back.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class DocumentCollectionEventArgs : EventArgs
    {
        private Document mDoc;

        internal DocumentCollectionEventArgs ( Document doc )
        {
            mDoc = doc;
        }

        public Document Document
        {
            get
            {
                return mDoc;
            }
        }
    }
}
