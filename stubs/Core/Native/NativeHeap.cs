// Stand-in for the host's native heap: a native object is a block of unmanaged memory whose first
// pointer-sized field holds a GCHandle to the managed object that keeps its state.
using System;
using System.Runtime.InteropServices;

internal static unsafe class NativeHeap
{
    /// <summary>
    /// Allocates a native object of at least the given size whose state is the given object.
    /// </summary>
    public static void* Alloc(object state, ulong size)
    {
        IntPtr p = Marshal.AllocHGlobal((int)Math.Max(size, (ulong)IntPtr.Size));
        *(IntPtr*)p = GCHandle.ToIntPtr(GCHandle.Alloc(state));
        return p.ToPointer();
    }

    /// <summary>
    /// Gives a block the layer allocated a state object, as a native constructor would.
    /// </summary>
    public static void Construct(void* p, object state)
    {
        *(IntPtr*)p = GCHandle.ToIntPtr(GCHandle.Alloc(state));
    }

    public static object State(IntPtr handle)
    {
        return handle == IntPtr.Zero ? null : GCHandle.FromIntPtr(handle).Target;
    }

    public static void Free(void* p)
    {
        IntPtr handle = *(IntPtr*)p;
        if (handle != IntPtr.Zero)
        {
            GCHandle.FromIntPtr(handle).Free();
        }
        Marshal.FreeHGlobal((IntPtr)p);
    }
}
