// Stand-in for the host's graphics-system library: the requirements a graphics kernel must meet.
using System;

namespace EvnoTec.ZaldeLix.GraphicsSystem
{
    public class KernelDescriptor : EvnoTec.ZaldeLix.Runtime.DisposableWrapper
    {
        public unsafe KernelDescriptor()
            : base((IntPtr)NativeHeap.Alloc(new HostGraphicsSystem.KernelRequirements(), (ulong)sizeof(ZcGsKernelDescriptor)), true)
        {
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            NativeHeap.Free(UnmanagedObject.ToPointer());
        }
    }
}
