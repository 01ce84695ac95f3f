/*
 * Derives from WPF's HwndHost, overriding the hooks WPF calls to build the hosted Win32 window,
 * destroy it and handle its messages.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using EvnoTec.ZaldeLix.DatabaseServices;

public class QuickPropHwnd : HwndHost
{
    protected override HandleRef BuildWindowCore(HandleRef hwndParent) { return new HandleRef(); }
    protected override void DestroyWindowCore(HandleRef hWnd) { }
    protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) { return new IntPtr(); }
}
