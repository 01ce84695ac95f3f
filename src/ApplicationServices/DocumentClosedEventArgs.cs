/*
 * Hands handlers the RecentDocument record for a closed document. The internal constructor sets it
 * once, and it is only read after that.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class DocumentClosedEventArgs : System.EventArgs
    {
        private RecentDocument m_document;

        internal DocumentClosedEventArgs ( RecentDocument recentDocument )
        {
            m_document = recentDocument;
        }

        public RecentDocument RecentDocument
        {
            get
            {
                return m_document;
            }
        }
    }
}
