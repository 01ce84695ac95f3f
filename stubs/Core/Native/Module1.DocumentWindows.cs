// Stand-ins for the host CAD's functions that the document windows call: the window's
// properties (floating, can update, can close, title, document) and actions (close, activate),
// the windows' count, the active window and an iterator over them, a new window for a plug-in's
// WPF document window, the layer's collection that hears the windows' notifications, and the
// window's reactor. See HostDocWindows.
using System;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Windows;

internal unsafe partial class Module1
{
    internal static void SetDocWindowCollection(MultiDocWindowCollection collection)
    {
        HostDocWindows.Instance.Collection = collection;
    }

    internal static int GetDocWindowCount()
    {
        return HostDocWindows.Instance.Windows.Count;
    }

    internal static ZcApDocWindow* GetActiveDocWindow()
    {
        HostDocWindow active = HostDocWindows.Instance.Active;
        return active == null ? null : active.Native;
    }

    internal static ZcApDocWindowIterator* NewDocWindowIterator()
    {
        HostDocWindowIterator iterator = new HostDocWindowIterator();
        iterator.Windows = HostDocWindows.Instance.Windows.ToArray();
        return (ZcApDocWindowIterator*)NativeHeap.Alloc(iterator, (ulong)sizeof(IntPtr));
    }

    private static HostDocWindowIterator Iterator(ZcApDocWindowIterator* iterator)
    {
        return (HostDocWindowIterator)NativeHeap.State(*(IntPtr*)iterator);
    }

    /// <summary>
    /// The iterator's destructor; delete frees it.
    /// </summary>
    internal static void fkk(ZcApDocWindowIterator* iterator)
    {
    }

    internal static void fkl(ZcApDocWindowIterator* iterator)
    {
        Iterator(iterator).Position++;
    }

    internal static ZcApDocWindow* fkm(ZcApDocWindowIterator* iterator)
    {
        HostDocWindowIterator state = Iterator(iterator);
        return state.Windows[state.Position].Native;
    }

    internal static bool fkn(ZcApDocWindowIterator* iterator)
    {
        HostDocWindowIterator state = Iterator(iterator);
        return state.Position >= state.Windows.Length;
    }

    internal static bool IsDwgDocWindow(ZcApDocWindow* window)
    {
        return HostDocWindow.From(window).Document != null;
    }

    internal static ZcApDocument* git(ZcApDwgDocWindow* window)
    {
        HostDocument document = HostDocWindow.From(window).Document;
        return document == null || document.IsClosed ? null : document.Native;
    }

    internal static bool IsDocWindowFloating(ZcApDocWindow* window)
    {
        return HostDocWindow.From(window).IsFloating;
    }

    internal static bool CanDocWindowUpdate(ZcApDocWindow* window)
    {
        return HostDocWindow.From(window).CanUpdate;
    }

    internal static bool CanDocWindowClose(ZcApDocWindow* window)
    {
        return HostDocWindow.From(window).CanClose;
    }

    internal static char* GetDocWindowTitle(ZcApDocWindow* window)
    {
        return HostDocWindow.From(window).TitleBuffer;
    }

    internal static void CloseDocWindow(ZcApDocWindow* window)
    {
        HostDocWindows.Instance.Close(HostDocWindow.From(window));
    }

    internal static void ActivateDocWindow(ZcApDocWindow* window)
    {
        HostDocWindows.Instance.Activate(HostDocWindow.From(window));
    }

    /// <summary>
    /// Only a drawing's window has a document, which is no runtime object of its own here.
    /// </summary>
    internal static ZcRxObject* GetDocWindowDocument(ZcApDocWindow* window)
    {
        return null;
    }

    /// <summary>
    /// A window for a plug-in's WPF document window: a tab titled with the window's document,
    /// showing its visual. The window hears OnCreate at once.
    /// </summary>
    internal static ZcApDocWindow* NewWPFDocWindow(WPFDocumentWindow docWindow)
    {
        object document = docWindow.Document;
        HostDocWindow window = new HostDocWindow(null, document == null ? "" : document.ToString());
        window.Wpf = docWindow;
        HostReactor.Forward(docWindow.OnCreate);
        if (docWindow.Visual != null)
        {
            PaletteHwndSource source = new PaletteHwndSource((HWND__*)window.Control.Handle.ToPointer());
            source.RootVisual = docWindow.Visual;
        }
        HostDocWindows.Instance.Add(window);
        return window.Native;
    }

    internal static DocWindowReactor* ConstructDocWindowReactor(DocWindowReactor* memory, ZcApDocWindow* window, DocumentWindow owner)
    {
        HostDocWindow host = window == null ? null : HostDocWindow.From(window);
        if (host != null)
        {
            host.Reactor = owner;
        }
        NativeHeap.Construct(memory, host);
        return memory;
    }

    internal static void DestructDocWindowReactor(DocWindowReactor* reactor)
    {
        HostDocWindow window = (HostDocWindow)NativeHeap.State(*(IntPtr*)reactor);
        if (window != null)
        {
            window.Reactor = null;
        }
    }
}
