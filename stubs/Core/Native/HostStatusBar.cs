// Stand-in for the host CAD's application status bar: its panes and tray items are labels of a
// WinForms status strip in the main window, each a native item whose mouse clicks and deletion are
// reported to the managed item that owns it; tray items show bubble windows (HostBubbleWindow).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows;

internal sealed unsafe class HostStatusBar
{
    private static HostStatusBar s_application;

    private HostStatusBar(StatusStrip strip)
    {
        Strip = strip;
        Panes = new HostStatusBarItemList(this, false);
        TrayItems = new HostStatusBarItemList(this, true);
        Native = (ZcApStatusBar*)NativeHeap.Alloc(this, (ulong)sizeof(ZcApStatusBar));
    }

    /// <summary>
    /// The status bar of the main window.
    /// </summary>
    public static HostStatusBar Application
    {
        get
        {
            if (s_application == null)
            {
                s_application = new HostStatusBar(HostFrame.Instance.StatusStrip);
            }
            return s_application;
        }
    }

    public StatusStrip Strip { get; private set; }
    public HostStatusBarItemList Panes { get; private set; }
    public HostStatusBarItemList TrayItems { get; private set; }
    public ZcApStatusBar* Native { get; private set; }

    /// <summary>
    /// Panes come first, from the left; tray items keep to the right end of the strip.
    /// </summary>
    internal void Arrange()
    {
        Strip.SuspendLayout();
        Strip.Items.Clear();
        foreach (HostStatusBarItem pane in Panes.Items)
        {
            Strip.Items.Add(pane.Label);
        }
        for (int i = TrayItems.Items.Count - 1; i >= 0; i--)
        {
            Strip.Items.Add(TrayItems.Items[i].Label);
        }
        Strip.ResumeLayout();
    }
}

/// <summary>
/// The panes, or the tray items, of a status bar in their order.
/// </summary>
internal sealed unsafe class HostStatusBarItemList
{
    private readonly HostStatusBar m_owner;
    private readonly bool m_tray;

    public HostStatusBarItemList(HostStatusBar owner, bool tray)
    {
        m_owner = owner;
        m_tray = tray;
        Items = new List<HostStatusBarItem>();
    }

    public List<HostStatusBarItem> Items { get; private set; }

    public int Count
    {
        get { return Items.Count; }
    }

    public void* At(int index)
    {
        return index >= 0 && index < Items.Count ? Items[index].Native : null;
    }

    public int IndexOf(HostStatusBarItem item)
    {
        return Items.IndexOf(item);
    }

    /// <summary>
    /// The new item's index; -1 for an item of the other kind or one already in a status bar.
    /// </summary>
    public int Add(HostStatusBarItem item)
    {
        return Insert(Items.Count, item) ? Items.Count - 1 : -1;
    }

    public bool Insert(int index, HostStatusBarItem item)
    {
        if (item.IsTray != m_tray || item.StatusBar != null || index < 0 || index > Items.Count)
        {
            return false;
        }
        Items.Insert(index, item);
        item.StatusBar = m_owner;
        m_owner.Arrange();
        return true;
    }

    /// <summary>
    /// Removing with delete destroys the native item, and its managed item hears Deleted.
    /// </summary>
    public bool Remove(HostStatusBarItem item, bool delete)
    {
        if (!Items.Remove(item))
        {
            return false;
        }
        item.StatusBar = null;
        m_owner.Arrange();
        if (delete)
        {
            item.Delete();
        }
        return true;
    }

    public void Clear()
    {
        while (Items.Count > 0)
        {
            Remove(Items[Items.Count - 1], true);
        }
    }
}

/// <summary>
/// The label of a status-bar item; a click on it is reported as the item's mouse-down.
/// </summary>
internal sealed class HostStatusLabel : ToolStripStatusLabel
{
    private readonly HostStatusBarItem m_item;

    public HostStatusLabel(HostStatusBarItem item)
    {
        m_item = item;
    }

    /// <summary>
    /// The user presses a mouse button on the label, as the window system reports it.
    /// </summary>
    public void Press(MouseButtons button, int clicks)
    {
        OnMouseDown(new MouseEventArgs(button, clicks, Width / 2, Height / 2, 0));
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        m_item.OnMouseDown(e);
    }
}

/// <summary>
/// A pane or a tray item: the state behind a native ZcStatusBarItem.
/// </summary>
internal sealed unsafe class HostStatusBarItem
{
    private Icon m_icon;
    private string m_text = "";
    private int m_style = 8; // Normal
    private int m_minimumWidth;
    private int m_maximumWidth;
    private bool m_visible = true;
    private readonly List<HostBubbleWindow> m_bubbles = new List<HostBubbleWindow>();

    public HostStatusBarItem(bool tray)
    {
        IsTray = tray;
        Label = new HostStatusLabel(this);
        Label.BorderSides = ToolStripStatusLabelBorderSides.All;
        Label.BorderStyle = Border3DStyle.SunkenOuter;
    }

    /// <summary>
    /// Gives the native block the layer allocated its state.
    /// </summary>
    public static void* Construct(void* memory, bool tray)
    {
        HostStatusBarItem item = new HostStatusBarItem(tray);
        NativeHeap.Construct(memory, item);
        item.Native = memory;
        return memory;
    }

    public static HostStatusBarItem From(void* item)
    {
        return item == null ? null : (HostStatusBarItem)NativeHeap.State(*(IntPtr*)item);
    }

    public void* Native { get; private set; }
    public bool IsTray { get; private set; }
    public HostStatusBar StatusBar { get; set; }
    public HostStatusLabel Label { get; private set; }

    /// <summary>
    /// The managed StatusBarItem, if one owns this item.
    /// </summary>
    public object Owner { get; set; }

    public string Text
    {
        get { return m_text; }
        set
        {
            m_text = value ?? "";
            Label.Text = m_text;
            Layout();
        }
    }

    public string ToolTipText
    {
        get { return Label.ToolTipText ?? ""; }
        set { Label.ToolTipText = value; }
    }

    public bool Enabled
    {
        get { return Label.Enabled; }
        set { Label.Enabled = value; }
    }

    public bool Visible
    {
        get { return m_visible; }
        set
        {
            m_visible = value;
            Label.Available = value;
        }
    }

    /// <summary>
    /// PaneStyles bits: NoBorders 1, PopOut 2, Stretch 4, Normal 8, Command 16, PopUp 32.
    /// </summary>
    public int Style
    {
        get { return m_style; }
        set
        {
            m_style = value;
            Label.Spring = (value & 4) != 0;
            Label.BorderSides = (value & 1) != 0 ? ToolStripStatusLabelBorderSides.None : ToolStripStatusLabelBorderSides.All;
            Label.BorderStyle = (value & 2) != 0 ? Border3DStyle.RaisedInner : Border3DStyle.SunkenOuter;
        }
    }

    public int MinimumWidth
    {
        get { return m_minimumWidth; }
        set
        {
            m_minimumWidth = value;
            Layout();
        }
    }

    public int MaximumWidth
    {
        get { return m_maximumWidth; }
        set
        {
            m_maximumWidth = value;
            Layout();
        }
    }

    public HICON__* IconHandle
    {
        get { return m_icon == null ? null : (HICON__*)m_icon.Handle.ToPointer(); }
    }

    public void SetIcon(HICON__* handle)
    {
        m_icon = handle == null ? null : Icon.FromHandle(new IntPtr(handle));
        Label.Image = m_icon == null ? null : m_icon.ToBitmap();
        Layout();
    }

    /// <summary>
    /// The label takes the width its text and icon need, kept within the minimum and maximum.
    /// </summary>
    private void Layout()
    {
        if (m_minimumWidth <= 0 && m_maximumWidth <= 0)
        {
            Label.AutoSize = true;
            return;
        }
        int width = Label.GetPreferredSize(Size.Empty).Width;
        if (m_maximumWidth > 0)
        {
            width = Math.Min(width, m_maximumWidth);
        }
        width = Math.Max(width, m_minimumWidth);
        Label.AutoSize = false;
        Label.Width = width;
    }

    /// <summary>
    /// A press reaches the managed item with the screen position and whether it was a double click.
    /// </summary>
    public void OnMouseDown(MouseEventArgs e)
    {
        StatusBarItem owner = Owner as StatusBarItem;
        if (owner == null || !Enabled)
        {
            return;
        }
        Point screen = new Point(Label.Bounds.X + e.X, Label.Bounds.Y + e.Y);
        if (Label.Owner != null && Label.Owner.IsHandleCreated)
        {
            screen = Label.Owner.PointToScreen(screen);
        }
        HostReactor.Forward(() => owner.FireMouseDown(new StatusBarMouseDownEventArgs(e.Clicks > 1, screen.X, screen.Y, e.Button)));
    }

    public bool ShowBubbleWindow(HostBubbleWindow bubble)
    {
        if (!bubble.Show(this))
        {
            return false;
        }
        m_bubbles.Add(bubble);
        return true;
    }

    public void BubbleClosed(HostBubbleWindow bubble)
    {
        m_bubbles.Remove(bubble);
    }

    public void CloseBubbleWindows()
    {
        foreach (HostBubbleWindow bubble in m_bubbles.ToArray())
        {
            bubble.Close(TrayItemBubbleWindowCloseReason.ClosedByUser);
        }
    }

    /// <summary>
    /// The host deletes the item: its managed item hears Deleted and no longer holds it.
    /// </summary>
    public void Delete()
    {
        Destruct();
        DisposableWrapper owner = Owner as DisposableWrapper;
        Owner = null;
        if (owner != null)
        {
            HostReactor.Forward(() => ((StatusBarItem)owner).FireDeleted(EventArgs.Empty));
            owner.Detach();
        }
        NativeHeap.Free(Native);
    }

    /// <summary>
    /// What the native destructor does: the item leaves its status bar and its bubbles close.
    /// </summary>
    public void Destruct()
    {
        if (StatusBar != null)
        {
            (IsTray ? StatusBar.TrayItems : StatusBar.Panes).Remove(this, false);
        }
        foreach (HostBubbleWindow bubble in m_bubbles.ToArray())
        {
            bubble.Destroy();
        }
        Label.Dispose();
    }
}
