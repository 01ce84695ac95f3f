/*
 * Holds a queue of thumbnail tasks and a static reference to one shared instance. Disposing
 * empties the queue and, if this instance is the shared one, clears that reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.Internal
{
    public partial class ThumbnailGenerateTaskQueue : IDisposable
    {
        private Queue<ThumbnailGenerateTask> mQueue;
        private static ThumbnailGenerateTaskQueue mThis;

        /// <summary>
        /// Drops the tasks still queued; the queue is no longer the shared one.
        /// </summary>
        private void Destroy()
        {
            if (null != mQueue)
            {
                mQueue.Clear();
            }
            // The identity check keeps disposing a non-shared queue from clearing another
            // instance's shared reference.
            if (this == mThis)
            {
                mThis = null;
            }
        }

        /// <summary>
        /// Only a call with disposing set to true does any work; with false, nothing is released.
        /// </summary>
        protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
        {
            if( disposing )
            {
                Destroy();
                return;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        static ThumbnailGenerateTaskQueue()
        {
        }
    }
}
