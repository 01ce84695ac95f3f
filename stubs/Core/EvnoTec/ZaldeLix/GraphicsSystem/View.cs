// Stand-in for the host's graphics-system library: the managed wrapper of a graphics view.
using System;

namespace EvnoTec.ZaldeLix.GraphicsSystem
{
    public class View : EvnoTec.ZaldeLix.Runtime.DisposableWrapper
    {
        private readonly bool m_referenceCounted;

        protected internal View(IntPtr unmanagedPointer, bool autoDelete, bool referenceCounted)
            : base(unmanagedPointer, autoDelete)
        {
            m_referenceCounted = referenceCounted;
        }

        /// <summary>
        /// Wraps a native view; null for a null pointer. With autoDelete the wrapper holds the
        /// view: it releases its reference to a reference-counted view of the graphics system, and
        /// frees any other view outright.
        /// </summary>
        public static View Create(IntPtr unmanagedPointer, bool autoDelete, bool referenceCounted)
        {
            return unmanagedPointer == IntPtr.Zero ? null : new View(unmanagedPointer, autoDelete, referenceCounted);
        }

        public unsafe bool IsPerspective
        {
            get { return ((ZcGsView*)UnmanagedObject.ToPointer())->Host.Parameters.Perspective; }
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            if (m_referenceCounted)
            {
                HostGraphicsSystem.Instance.ReleaseView((ZcGsView*)UnmanagedObject.ToPointer());
            }
            else
            {
                NativeHeap.Free(UnmanagedObject.ToPointer());
            }
        }
    }
}
