// Stand-in for the host's Runtime library: the base of managed wrappers around native runtime
// objects, and the factory that wraps a native object in its managed type.
using System;
using System.Reflection;

namespace EvnoTec.ZaldeLix.Runtime
{
    public abstract class RXObject : DisposableWrapper
    {
        protected RXObject()
        {
        }

        protected internal RXObject(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Wraps the native object in the managed type it was created for; null for a null pointer.
        /// A database object's native object gives the object itself.
        /// </summary>
        public static RXObject Create(IntPtr unmanagedPointer, bool autoDelete)
        {
            if (unmanagedPointer == IntPtr.Zero)
            {
                return null;
            }
            object state = NativeHeap.State(System.Runtime.InteropServices.Marshal.ReadIntPtr(unmanagedPointer));
            if (state is RXObject)
            {
                // A drawing database object: its native object's state is the object itself.
                return (RXObject)state;
            }
            Type type = (Type)state;
            return (RXObject)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { unmanagedPointer, autoDelete }, null);
        }

        public static RXClass GetClass(Type type)
        {
            return RXClass.For(type);
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            NativeHeap.Free(UnmanagedObject.ToPointer());
        }

        /// <summary>
        /// A copy of the native object in a new wrapper; each wrapped type that can be copied
        /// overrides this.
        /// </summary>
        public virtual object Clone()
        {
            throw new Exception(ErrorStatus.NotApplicable);
        }
    }
}
