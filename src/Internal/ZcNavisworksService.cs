/*
 * Implements the Navisworks service interface with a file protocol registration method that
 * derived classes can override. It follows the standard dispose pattern: only an explicit Dispose
 * reaches _Dispose, and finalization is then suppressed.
 */
using System;
using EvnoTec.ZaldeLix.GraphicsInterface;

namespace EvnoTec.ZaldeLix.Internal
{
    public class ZcNavisworksService : INavisworksService, IDisposable
    {
        public ZcNavisworksService()
        { }

        private void _Dispose()
        {
        }

        /// <summary>
        /// On the finalizer path disposing is false, so nothing runs.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Dispose();
            }
        }

        ~ZcNavisworksService()
        { Dispose(false); }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        //
        //INavisworksService
        //
        public virtual void RegisterFileProtocol(string scheme, INavisworksFileProtocol fileprotocol)
        {
        }
    }
}
