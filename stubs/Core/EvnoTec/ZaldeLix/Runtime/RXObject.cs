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
        /// </summary>
        public static RXObject Create(IntPtr unmanagedPointer, bool autoDelete)
        {
            if (unmanagedPointer == IntPtr.Zero)
            {
                return null;
            }
            Type type = (Type)NativeHeap.State(System.Runtime.InteropServices.Marshal.ReadIntPtr(unmanagedPointer));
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
    }
}
