// Stand-ins for the native structs of the windows area: the MFC window (CWnd) every wrapped window
// is, the status bar and its panes, tray items and bubble windows, and the layer's native
// context-menu bridge (palette sets: Palettes.cs; document windows: DocumentWindows.cs). Each struct
// with methods keeps a handle to its host state in its first field (the bubble window keeps its
// icon type there, as the layer reads it, and the handle after it).
using System;
using System.Runtime.InteropServices;

public struct tagRECT
{
    public int left;
    public int top;
    public int right;
    public int bottom;
}

/// <summary>
/// Any native window: palette sets, document windows and the main frame all start as a CWnd.
/// </summary>
public unsafe struct CWnd
{
    private IntPtr m_state;

    private HostWindow Host { get { return (HostWindow)NativeHeap.State(m_state); } }

    public HWND__* GetSafeHwnd() { return (HWND__*)Host.Handle.ToPointer(); }
    public void GetWindowRect(tagRECT* rect) { Host.GetWindowRect(rect); }
    public int SetWindowPos(CWnd* insertAfter, int x, int y, int cx, int cy, uint flags) { return Host.SetWindowPos(x, y, cx, cy, flags) ? 1 : 0; }
    public int IsWindowVisible() { return Host.IsVisible ? 1 : 0; }
    public int ShowWindow(int command) { return Host.ShowWindow(command) ? 1 : 0; }
    public HICON__* GetIcon(int bigIcon) { return Host.GetIcon(bigIcon != 0); }
    public HICON__* SetIcon(HICON__* icon, int bigIcon) { return Host.SetIcon(icon, bigIcon != 0); }
}

public unsafe struct ZcApStatusBar
{
    private IntPtr m_state;

    private HostStatusBar Host { get { return (HostStatusBar)NativeHeap.State(m_state); } }

    public int Add(ZcPane* pane) { return Host.Panes.Add(HostStatusBarItem.From(pane)); }
    public int Insert(int index, ZcPane* pane) { return Host.Panes.Insert(index, HostStatusBarItem.From(pane)) ? 1 : 0; }
    public int Remove(ZcPane* pane, int delete) { return Host.Panes.Remove(HostStatusBarItem.From(pane), delete != 0) ? 1 : 0; }
    public int RemoveAll() { Host.Panes.Clear(); return 1; }
    public int GetIndex(ZcPane* pane) { return Host.Panes.IndexOf(HostStatusBarItem.From(pane)); }
    public int GetPaneCount() { return Host.Panes.Count; }
    public ZcPane* GetPane(int index) { return (ZcPane*)Host.Panes.At(index); }

    public int Add(ZcTrayItem* item) { return Host.TrayItems.Add(HostStatusBarItem.From(item)); }
    public int Insert(int index, ZcTrayItem* item) { return Host.TrayItems.Insert(index, HostStatusBarItem.From(item)) ? 1 : 0; }
    public int Remove(ZcTrayItem* item, int delete) { return Host.TrayItems.Remove(HostStatusBarItem.From(item), delete != 0) ? 1 : 0; }
    public int RemoveAllTrayIcons() { Host.TrayItems.Clear(); return 1; }
    public int GetIndex(ZcTrayItem* item) { return Host.TrayItems.IndexOf(HostStatusBarItem.From(item)); }
    public int GetTrayItemCount() { return Host.TrayItems.Count; }
    public ZcTrayItem* GetTrayItem(int index) { return (ZcTrayItem*)Host.TrayItems.At(index); }
}

public unsafe struct ZcStatusBarItem
{
    private IntPtr m_state;

    private HostStatusBarItem Host { get { return (HostStatusBarItem)NativeHeap.State(m_state); } }

    public void SetIcon(HICON__* icon) { Host.SetIcon(icon); }
    public HICON__* GetIcon() { return Host.IconHandle; }
    public void SetToolTipText(string text) { Host.ToolTipText = text; }
    public string GetToolTipText() { return Host.ToolTipText; }
    public void Enable(bool enable) { Host.Enabled = enable; }
    public bool IsEnabled() { return Host.Enabled; }
    public void SetVisible(bool visible) { Host.Visible = visible; }
    public bool IsVisible() { return Host.Visible; }

    /// <summary>
    /// The managed item the native item reports its mouse clicks and its deletion to.
    /// </summary>
    public object GetManagedItem() { return Host.Owner; }
    public void SetManagedItem(object item) { Host.Owner = item; }
}

public unsafe struct ZcPane
{
    private IntPtr m_state;

    private HostStatusBarItem Host { get { return (HostStatusBarItem)NativeHeap.State(m_state); } }

    public void SetText(string text) { Host.Text = text; }
    public string GetText() { return Host.Text; }
    public void SetStyle(int style) { Host.Style = style; }
    public int GetStyle() { return Host.Style; }
    public void SetMinWidth(int width) { Host.MinimumWidth = width; }
    public int GetMinWidth() { return Host.MinimumWidth; }
    public void SetMaxWidth(int width) { Host.MaximumWidth = width; }
    public int GetMaxWidth() { return Host.MaximumWidth; }
}

public unsafe struct ZcTrayItem
{
    private IntPtr m_state;

    private HostStatusBarItem Host { get { return (HostStatusBarItem)NativeHeap.State(m_state); } }

    public int ShowBubbleWindow(ZcTrayItemBubbleWindowControl* bubble) { return Host.ShowBubbleWindow(HostBubbleWindow.From(bubble)) ? 1 : 0; }
    public void CloseAllBubbleWindows() { Host.CloseBubbleWindows(); }
}

/// <summary>
/// The layer reads the icon type as the first int; the handle to the host state follows.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct ZcTrayItemBubbleWindowControl
{
    public int m_iconType;
    private int m_reserved;
    internal IntPtr m_state;

    private HostBubbleWindow Host { get { return (HostBubbleWindow)NativeHeap.State(m_state); } }

    public void destroyBalloon() { Host.Destroy(); }
    public void SetTitle(string text) { Host.Title = text; }
    public string GetTitle() { return Host.Title; }
    public void SetText(string text) { Host.Text = text; }
    public string GetText() { return Host.Text; }
    public void SetText2(string text) { Host.Text2 = text; }
    public string GetText2() { return Host.Text2; }
    public void SetHyperText(string text) { Host.HyperText = text; }
    public string GetHyperText() { return Host.HyperText; }
    public void SetHyperLink(string link) { Host.HyperLink = link; }
    public string GetHyperLink() { return Host.HyperLink; }

    /// <summary>
    /// The managed window the native control reports its closing to.
    /// </summary>
    public void SetManagedWindow(object window) { Host.Owner = window; }
}

/// <summary>
/// The layer's native context-menu bridge (16 bytes): the context the host's shortcut menu shows,
/// and the gcroot slot holding the managed extension whose items it lists and whose commands it
/// dispatches, kept through the layer's Module1 handle functions (emn, eml, emj, emm).
/// </summary>
public unsafe struct ContextMenuExtImpl
{
    private IntPtr m_state;
    private sj m_extension;

    internal HostContextMenu Host { get { return (HostContextMenu)NativeHeap.State(m_state); } }

    internal sj* Extension
    {
        get { fixed (sj* slot = &m_extension) { return slot; } }
    }
}
