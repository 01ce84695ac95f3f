/*
 * Provides a synchronization context type whose overrides all defer to the base class, so Post
 * queues the callback to the thread pool and Send runs it on the calling thread. Scope temporarily
 * installs a fresh context on the current thread and puts the earlier one back when disposed.
 */
using System;

namespace EvnoTec.ZaldeLix.Runtime
{
	public sealed class SynchronizationContext : System.Threading.SynchronizationContext
	{
        public sealed override System.Threading.SynchronizationContext CreateCopy()
    	{
    		return new System.Threading.SynchronizationContext();
    	}

    	public sealed override void OperationCompleted()
    	{
    		base.OperationCompleted();
    	}

    	public sealed override void OperationStarted()
    	{
    		base.OperationStarted();
    	}

    	public sealed override void Post(System.Threading.SendOrPostCallback d, object state)
    	{
    		base.Post(d, state);
    	}

    	public sealed override void Send(System.Threading.SendOrPostCallback d, object state)
    	{
    		base.Send(d, state);
    	}

    	public sealed override int Wait(IntPtr[] waitHandles, bool waitAll, int millisecondsTimeout)
    	{
    		return base.Wait(waitHandles, waitAll, millisecondsTimeout);
    	}
	
		/// <summary>
		/// Because the current context is per thread, a Scope must be disposed on the thread that
		/// created it, and nested scopes must be disposed in reverse order, or a stale context is
		/// restored.
		/// </summary>
		internal class Scope : IDisposable
		{
	        private void RestorePrevious()
	        {
	            Scope.Uninstall(this.m_prev);
	        }

	        protected virtual void Dispose(bool disposing)
	        {
	            if (disposing)
	                RestorePrevious();
	        }

	        public void Dispose()
	        {
	            this.Dispose(true);
	            GC.SuppressFinalize(this);
	        }

	        public Scope()
	        {
	            this.m_prev = Scope.Install();
	        }

	        public static System.Threading.SynchronizationContext Install()
	        {
	            System.Threading.SynchronizationContext prev = System.Threading.SynchronizationContext.Current;
	            // The installed context is a plain base-class instance, and the one in place
	            // before is returned so Uninstall can put it back, even when it was null.
	            System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Threading.SynchronizationContext());
	            return prev;
	        }

	        public static void Uninstall(System.Threading.SynchronizationContext prev)
	        {
	            System.Threading.SynchronizationContext.SetSynchronizationContext(prev);
	        }

	        private System.Threading.SynchronizationContext m_prev;
		}
    }
}
