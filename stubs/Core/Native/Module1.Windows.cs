// Stand-ins for the host CAD's functions that the windows area calls: its main window, its
// application status bar and the constructors of status-bar items and bubble windows, the
// shortcut-menu registration of context-menu extensions with the constructor of the layer's native
// bridge for them, the application icon, and the Win32 calls on window handles.
using System;
using EvnoTec.ZaldeLix.Runtime;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.Windows;

internal unsafe partial class Module1
{
    internal static CWnd* zcedGetZcadFrame()
    {
        return HostFrame.Instance.Native;
    }

    internal static HWND__* zdsw_zcadMainWnd()
    {
        return (HWND__*)HostFrame.Instance.Handle.ToPointer();
    }

    internal static ZcApStatusBar* zcedGetApplicationStatusBar()
    {
        return HostStatusBar.Application.Native;
    }

    internal static ZcPane* ZcPane_Construct(ZcPane* memory)
    {
        return (ZcPane*)HostStatusBarItem.Construct(memory, false);
    }

    internal static ZcTrayItem* ZcTrayItem_Construct(ZcTrayItem* memory)
    {
        return (ZcTrayItem*)HostStatusBarItem.Construct(memory, true);
    }

    internal static void ZcStatusBarItem_Destruct(ZcStatusBarItem* item)
    {
        HostStatusBarItem.From(item).Destruct();
    }

    internal static ZcTrayItemBubbleWindowControl* ZcTrayItemBubbleWindowControl_Create()
    {
        return HostBubbleWindow.Create();
    }

    internal static ContextMenuExtImpl* ContextMenuExtImpl_Construct(ContextMenuExtImpl* memory, ContextMenuExtension extension)
    {
        NativeHeap.Construct(memory, new HostContextMenu(memory));
        eml(emn(memory->Extension), extension);
        return memory;
    }

    internal static void ContextMenuExtImpl_Destruct(ContextMenuExtImpl* context)
    {
        emm(context->Extension);
    }

    internal static bool zcedAddDefaultContextMenu(ZcEdUIContext* context, void* appId, string appName)
    {
        return HostContextMenus.AddDefault((ContextMenuExtImpl*)context, appName);
    }

    internal static bool zcedRemoveDefaultContextMenu(ZcEdUIContext* context)
    {
        return HostContextMenus.RemoveDefault((ContextMenuExtImpl*)context);
    }

    internal static bool zcedAddObjectContextMenu(RXClass rxClass, ZcEdUIContext* context, void* appId)
    {
        return HostContextMenus.AddObject(rxClass, (ContextMenuExtImpl*)context);
    }

    internal static bool zcedRemoveObjectContextMenu(RXClass rxClass, ZcEdUIContext* context)
    {
        return HostContextMenus.RemoveObject(rxClass, (ContextMenuExtImpl*)context);
    }

    internal static int SetFocus(HWND__* hWnd)
    {
        HostWindow window = HostWindow.FromHandle(new IntPtr(hWnd));
        return window != null && window.Control.Focus() ? 1 : 0;
    }

    internal static int ShowWindow(HWND__* hWnd, int command)
    {
        HostWindow window = HostWindow.FromHandle(new IntPtr(hWnd));
        return window != null && window.ShowWindow(command) ? 1 : 0;
    }
}

/// <summary>
/// The host's user-interface library.
/// </summary>
internal static unsafe class ZcUi
{
    /// <summary>
    /// The application icon; size 0 takes the small (16) or large (32) icon as asked.
    /// </summary>
    internal static HICON__* ZcUiGetApplicationIcon(int size, bool large)
    {
        return (HICON__*)HostFrame.ApplicationIcon(size > 16 || (size == 0 && large)).Handle.ToPointer();
    }
}

internal unsafe partial class Module1
{
    /// <summary>
    /// The info-center toolbar follows the main window: it hears each move and each new width.
    /// </summary>
    internal static void zcedRegisterInfoCenter(InfoCenter infoCenter)
    {
        Form frame = HostFrame.Instance.Form;
        frame.LocationChanged += (s, e) => HostReactor.Forward(infoCenter.InvokeToolbarMoveEvent);
        frame.SizeChanged += (s, e) => HostReactor.Forward(() => infoCenter.InvokeToolbarResizeEvent(frame.ClientSize.Width));
    }
}
