// Stand-in for the Win32 device-context calls the layer makes to learn the display's resolution.
// The host's display has a fixed resolution, HostDisplay.Dpi (96 unless the host sets another).
using System;

public struct HDC__ { }

internal static class HostDisplay
{
    public static int Dpi = 96;
}

internal unsafe partial class Module1
{
    internal static HDC__* GetDC(HWND__* hWnd)
    {
        return (HDC__*)NativeHeap.Alloc(HostDisplay.Dpi, 8);
    }

    internal static int GetDeviceCaps(HDC__* hdc, int index)
    {
        return index == 88 || index == 90 ? (int)NativeHeap.State(*(IntPtr*)hdc) : 0;
    }

    internal static int ReleaseDC(HWND__* hWnd, HDC__* hdc)
    {
        NativeHeap.Free(hdc);
        return 1;
    }
}
