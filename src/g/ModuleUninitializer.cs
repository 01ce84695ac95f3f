/*
 * Runs registered cleanup handlers when the application domain unloads or the process exits. The
 * static constructor builds the single instance, and its constructor subscribes one method to both
 * events. AddHandler pushes each handler onto the inherited stack under a shared lock. The unload
 * method walks that stack under the same lock, so the handlers run last-added first.
 */
using System;
using System.Collections;
using System.Security;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

namespace g
{
    using EventHandler = System.EventHandler;

    class ModuleUninitializer : Stack
    {
        internal static ModuleUninitializer _ModuleUninitializer;

        [SecurityCritical]
        static ModuleUninitializer()
        {
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            // Listen to the domain unload event to make sure destructors are called.
            EventHandler handler = new EventHandler(this.SingletonDomainUnload);

            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        private static Object _lock = new Object();

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // lockTaken tells the finally block whether Monitor.Enter actually took the lock,
                // so it never exits a lock it does not hold.
                Monitor.Enter(_lock, ref lockTaken);
                // Prepares the delegate ahead of time so it can run inside the constrained region
                // of the unload method.
                RuntimeHelpers.PrepareDelegate(handler);
                Push(handler);
            }
            finally
            {
                if (lockTaken) Monitor.Exit(_lock);
            }
        }

        [SecurityCritical]
        [PrePrepareMethod]
        private void SingletonDomainUnload(Object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(_lock, ref lockTaken);

                foreach (EventHandler handler in this)
                {
                    handler(source, arguments);
                }
            }
            finally
            {
                if (lockTaken) Monitor.Exit(_lock);
            }
        }
    }
}
