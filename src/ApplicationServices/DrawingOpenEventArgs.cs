/*
 * Gives handlers the file name of a drawing being opened and, when asked, the document's database.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class DrawingOpenEventArgs : EventArgs
    {
        private Document mDoc;
        private String mFName;

        internal DrawingOpenEventArgs ( Document doc, String fName )
        {
            mFName = fName;
            mDoc = doc;
        }

        /// <summary>
        /// Looks the database up through TryGetDatabase on the stored document on every read
        /// instead of caching it. The result therefore reflects the document at that moment.
        /// </summary>
        public EvnoTec.ZaldeLix.DatabaseServices.Database Database
        {
            get
            {
                return mDoc.TryGetDatabase();
            }
        }

        public String FileName
        {
            get
            {
                return mFName;
            }
        }
    }
}
