/*
 * Two immutable EventArgs payloads: one carries any object given at construction, the other a flag
 * telling handlers whether a UI update should be forced.
 */
using System;

namespace EvnoTec.ZaldeLix.Internal
{
    public class IPETestingEventArgs : EventArgs
    {
        private object mData;

        public IPETestingEventArgs(object data)
        {
            mData = data;
        }

        /// <summary>
        /// Read-only, and returns the object exactly as passed, which may be null.
        /// </summary>
        public object Data
        {
            get { return mData; }
        }
    }

    public class IPEUpdateUIEventArgs : EventArgs
    {
        private bool m_bForceUpdate;

        public IPEUpdateUIEventArgs(bool forceUpdate)
        {
            m_bForceUpdate = forceUpdate;
        }

        public bool ForceUpdate
        {
            get { return m_bForceUpdate; }
        }
    }
}
