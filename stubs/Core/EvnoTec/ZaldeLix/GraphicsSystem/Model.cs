// Stand-in for the host's graphics-system library: the managed wrapper of a graphics model.
using System;

namespace EvnoTec.ZaldeLix.GraphicsSystem
{
    public class Model : EvnoTec.ZaldeLix.Runtime.DisposableWrapper
    {
        protected internal Model(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Wraps a native model; null for a null pointer. With autoDelete the wrapper holds a
        /// reference to the model and releases it when disposed.
        /// </summary>
        public static Model Create(IntPtr unmanagedPointer, bool autoDelete)
        {
            return unmanagedPointer == IntPtr.Zero ? null : new Model(unmanagedPointer, autoDelete);
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            HostGraphicsSystem.Instance.ReleaseModel((ZcGsModel*)UnmanagedObject.ToPointer());
        }
    }
}
