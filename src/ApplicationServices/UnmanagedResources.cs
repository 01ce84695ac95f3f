using System;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// The application's holder for unmanaged resources; Core.Application creates one on first access.
    /// </summary>
    public sealed class UnmanagedResources
    {
        internal UnmanagedResources()
        {
        }
    }
}
