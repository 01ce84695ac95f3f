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
        /// Destroy runs only when disposing is true. When called with false, nothing is released
        /// here.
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
            // The finalizer is suppressed after Destroy, so the cleanup is not repeated on the
            // finalizer thread.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        static ThumbnailGenerateTaskQueue()
        {
        }
    }
}
