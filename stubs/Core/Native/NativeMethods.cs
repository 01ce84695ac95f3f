// Stand-in for the C runtime's operator new and delete, as the layer calls them.
using System;
using System.Runtime.InteropServices;

internal static unsafe partial class NativeMethods
{
    /// <summary>
    /// Zeroed memory, so a native object's state handle starts empty until it is constructed.
    /// </summary>
    internal static void* @new(ulong size)
    {
        int bytes = (int)Math.Max(size, (ulong)IntPtr.Size);
        IntPtr p = Marshal.AllocHGlobal(bytes);
        for (int i = 0; i < bytes; i++)
        {
            ((byte*)p)[i] = 0;
        }
        return p.ToPointer();
    }

    internal static void delete(void* p, ulong size)
    {
        if (p != null)
        {
            NativeHeap.Free(p);
        }
    }
}

/// <summary>
/// The same operators, as the layer's Module1 calls them.
/// </summary>
internal unsafe partial class Module1
{
    internal static void* @new(ulong size)
    {
        return NativeMethods.@new(size);
    }

    internal static void delete(void* p, ulong size)
    {
        NativeMethods.delete(p, size);
    }
}
