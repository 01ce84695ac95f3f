// Stand-in for the host's graphics-system library: the managed wrapper of a graphics kernel.
using System;

namespace EvnoTec.ZaldeLix.GraphicsSystem
{
    public class GraphicsKernel : EvnoTec.ZaldeLix.Runtime.DisposableWrapper
    {
        /// <summary>
        /// The wrapper never deletes the kernel: it is given back with Manager.ReleaseGraphicsKernel.
        /// </summary>
        protected internal GraphicsKernel(IntPtr unmanagedPointer)
            : base(unmanagedPointer, false)
        {
        }

        protected override void DeleteUnmanagedObject()
        {
        }
    }
}
