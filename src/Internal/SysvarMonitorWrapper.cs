/*
 * Stores a native pointer supplied by internal code and returns it as an extended sysvar monitor
 * interface pointer; the delete override releases nothing.
 */
using System;

using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
    public class SysvarMonitorWrapper : DisposableWrapper
    {
        internal SysvarMonitorWrapper(System.IntPtr p) : base(p, true)
        {
        }

        internal unsafe IZcSysvarMonitorExtend* GetImpObj()
        {
            unsafe { return (IZcSysvarMonitorExtend*)UnmanagedObject.ToPointer(); }
        }

        protected override void DeleteUnmanagedObject()
        {
        }
    }
}
