// Stand-ins for the host CAD's functions that the layer's internal helpers call: the main frame,
// native strings, the in-place text editor's limits and the copy of its states, and the group
// control.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// A native string: 24 bytes whose first pointer holds its zero-terminated UTF-16 text.
/// </summary>
internal static unsafe class HostZcString
{
    public static void Set(ZcString* target, string text)
    {
        *(IntPtr*)target = text == null ? IntPtr.Zero : Marshal.StringToHGlobalUni(text);
    }
}

internal unsafe partial class Module1
{
    /// <summary>
    /// The text of the native string at the address; an empty text for an empty string.
    /// </summary>
    internal static char* fji(void* zcString)
    {
        IntPtr text = *(IntPtr*)zcString;
        if (text == IntPtr.Zero)
        {
            text = Marshal.StringToHGlobalUni(string.Empty);
            *(IntPtr*)zcString = text;
        }
        return (char*)text.ToPointer();
    }

    /// <summary>
    /// Copies the native string: the destination gets a text of its own.
    /// </summary>
    internal static void iku(ZcString* destination, ZcString* source)
    {
        IntPtr text = *(IntPtr*)source;
        HostZcString.Set(destination, text == IntPtr.Zero ? null : Marshal.PtrToStringUni(text));
    }

    /// <summary>
    /// Destroys the native string: its text is freed.
    /// </summary>
    internal static void fjh(ZcString* target)
    {
        IntPtr text = *(IntPtr*)target;
        if (text != IntPtr.Zero)
        {
            Marshal.FreeHGlobal(text);
            *(IntPtr*)target = IntPtr.Zero;
        }
    }

    // The in-place text editor's limits for a character's width scale, tracking and obliquing.
    internal static double fyf() { return 0.1; }
    internal static double fyg() { return 0.75; }
    internal static double fyh() { return -85.0; }
    internal static double fyi() { return 10.0; }
    internal static double fyj() { return 4.0; }
    internal static double fyk() { return 85.0; }

    /// <summary>
    /// The copy constructor of the in-place text editor's plain states (character, paragraph,
    /// dimension and editor states, settings), in place: the copy gets a clone of the source's state
    /// object (which is cloneable) as a state of its own; a source with no state yields none.
    /// </summary>
    internal static void IPEState_copy(void* p, void* other)
    {
        ICloneable state = (ICloneable)NativeHeap.State(*(IntPtr*)other);
        if (state != null)
        {
            NativeHeap.Construct(p, state.Clone());
        }
    }
}

internal unsafe partial class Module1
{
    /// <summary>
    /// True once the host has started and reads its command line: the layer runs inside the CAD.
    /// </summary>
    internal static bool zcedIsInZcad()
    {
        return HostCommandLine.ReadLine != null;
    }
}

internal unsafe partial class Module1
{
    /// <summary>
    /// Turns the host's floating windows (palettes and other modeless windows) off or on again;
    /// turning off nests, so they are on again only when every caller has turned them on.
    /// </summary>
    internal static void zcedEnableFloatingWindows(bool enable)
    {
        HostFrame.FloatingWindowsOff += enable ? -1 : 1;
    }
}
