using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// Wraps the host's long transaction manager. The host owns it, so disposing never deletes it.
    /// </summary>
    [Wrapper("ZcApLongTransactionManager")]
    public sealed class LongTransactionManager : DisposableWrapper
    {
        internal LongTransactionManager(IntPtr unmanagedPointer)
            : base(unmanagedPointer, false)
        {
        }

        protected sealed override void DeleteUnmanagedObject()
        {
        }
    }
}
