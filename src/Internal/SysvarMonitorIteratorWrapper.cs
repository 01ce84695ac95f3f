/*
 * Stores a native pointer passed to its constructor and returns it as a sysvar monitor iterator
 * interface pointer for code in the same assembly.
 */
using System;

using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
    public class SysvarMonitorIteratorWrapper : DisposableWrapper
    {
        internal unsafe IZcSysvarMonitorIterator* GetImpObj()
        {
            // The cast reinterprets the stored address and does not check it.
            unsafe { return (IZcSysvarMonitorIterator*)UnmanagedObject.ToPointer(); }
        }

        protected override void DeleteUnmanagedObject()
        {
        }

        public SysvarMonitorIteratorWrapper(System.IntPtr p) : base(p, true)
        {
        }
    }
}
