/*
 * Presents the host's recent-document list as a single enumerable object with two change events.
 * Count asks the host's native list on every call rather than caching a copy. The first handler of
 * an event adds its bit to a native reactor created on demand, and removing the last handler
 * clears that bit. The reactor calls the internal Fire methods, which run the handlers.
 */
using System;
using System.Collections;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// The documents the host lists as recently used, the most recent first; one instance for the
    /// process.
    /// </summary>
    public sealed class RecentDocumentCollection : IEnumerable
    {
        /// <summary>
        /// Created lazily by Instance and then kept for the process. The private constructor leaves
        /// Instance as the only way to get an object.
        /// </summary>
        private static RecentDocumentCollection s_instance;

        private DocumentClosedEventHandler m_pDocumentClosedEvent;
        private DocumentPinStateChangedEventHandler m_pDocumentPinStateChangedEvent;

        /// <summary>
        /// Native reactor that forwards the host's recent-document notifications; each event owns
        /// one bit: DocumentClosed 1, DocumentPinStateChanged 2.
        /// </summary>
        private unsafe RecentDocumentReactor* m_reactor;

        private RecentDocumentCollection()
        {
        }

        public static RecentDocumentCollection Instance
        {
            get
            {
                if (s_instance == null)
                {
                    // Built on the first access only; every later access returns this same object.
                    s_instance = new RecentDocumentCollection();
                }
                return s_instance;
            }
        }

        public unsafe int Count
        {
            get
            {
                // The count is read from the host at the moment of the call, so it can differ from
                // what a later enumeration sees if the host's list changes in between.
                return Module1.zcapRecentDocumentsPtr()->count();
            }
        }

        /// <summary>
        /// Each call returns a new iterator, so separate enumerations do not share a position.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new RecentDocumentIterator();
        }

        public event DocumentClosedEventHandler DocumentClosed
        {
            add
            {
                // Bit 1 is added once, when the first DocumentClosed handler arrives. Further
                // handlers just join the delegate.
                if (m_pDocumentClosedEvent == null)
                {
                    reactorAddRef(1);
                }
                m_pDocumentClosedEvent += value;
            }
            remove
            {
                m_pDocumentClosedEvent -= value;
                // The check comes after the removal, so the bit is cleared only once the last
                // handler is gone.
                if (m_pDocumentClosedEvent == null)
                {
                    reactorRelease(1);
                }
            }
        }

        public event DocumentPinStateChangedEventHandler DocumentPinStateChanged
        {
            add
            {
                if (m_pDocumentPinStateChangedEvent == null)
                {
                    // Bit 2 belongs to DocumentPinStateChanged, independent of bit 1.
                    reactorAddRef(2);
                }
                m_pDocumentPinStateChangedEvent += value;
            }
            remove
            {
                m_pDocumentPinStateChangedEvent -= value;
                if (m_pDocumentPinStateChangedEvent == null)
                {
                    reactorRelease(2);
                }
            }
        }

        internal void FireDocumentClosed(DocumentClosedEventArgs e)
        {
            if (m_pDocumentClosedEvent != null)
            {
                // Handlers run in subscription order on the calling thread. If one throws, the
                // later ones do not run.
                m_pDocumentClosedEvent(this, e);
            }
        }

        internal void FireDocumentPinStateChanged(DocumentPinStateChangedEventArgs e)
        {
            if (m_pDocumentPinStateChangedEvent != null)
            {
                m_pDocumentPinStateChangedEvent(this, e);
            }
        }

        private unsafe void reactorAddRef(int flag)
        {
            if (null == m_reactor)
            {
                // The reactor is allocated raw with NativeMethods.@new and set up with this
                // collection by Initialize, whose return value becomes m_reactor.
                RecentDocumentReactor* pReactorImpl = (RecentDocumentReactor*)NativeMethods.@new((ulong)sizeof(RecentDocumentReactor));
                m_reactor = pReactorImpl->Initialize(this);
            }
            // Runs for every first subscription, whether or not the reactor was just built.
            m_reactor->addFlag(flag);
        }

        private unsafe void reactorRelease(int flag)
        {
            if (null != m_reactor)
            {
                // Only the bit is cleared and the reactor object is kept, so a later first
                // subscription adds its bit back to the same reactor.
                m_reactor->removeFlag(flag);
            }
        }
    }
}
