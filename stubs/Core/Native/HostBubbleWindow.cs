// Stand-in for the host CAD's tray-item bubble window (ZcTrayItemBubbleWindowControl): a small
// borderless form above the status bar with a title, texts, a hyperlink and a close button. It
// closes when the user closes it or clicks its link, after TRAYTIMEOUT seconds, or when the active
// document changes, and tells the managed window why; it fails to show while the tray item is in
// no status bar, or when TRAYICONS or TRAYNOTIFY is off.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.Windows;

internal sealed unsafe class HostBubbleWindow
{
    private Form m_form;
    private Button m_close;
    private LinkLabel m_link;
    private Timer m_timer;
    private HostStatusBarItem m_item;

    /// <summary>
    /// The bubble window shown last and not closed yet, which the BUBBLE command acts on.
    /// </summary>
    public static HostBubbleWindow Open { get; private set; }

    public string Title { get; set; } = "";
    public string Text { get; set; } = "";
    public string Text2 { get; set; } = "";
    public string HyperText { get; set; } = "";
    public string HyperLink { get; set; } = "";

    /// <summary>
    /// The managed TrayItemBubbleWindow.
    /// </summary>
    public object Owner { get; set; }

    public ZcTrayItemBubbleWindowControl* Native { get; private set; }

    public bool IsOpen
    {
        get { return m_form != null; }
    }

    /// <summary>
    /// A new native control: the icon type first, then the handle to this state.
    /// </summary>
    public static ZcTrayItemBubbleWindowControl* Create()
    {
        HostBubbleWindow bubble = new HostBubbleWindow();
        ZcTrayItemBubbleWindowControl* native = (ZcTrayItemBubbleWindowControl*)Marshal.AllocHGlobal(sizeof(ZcTrayItemBubbleWindowControl));
        native->m_iconType = 0;
        native->m_state = GCHandle.ToIntPtr(GCHandle.Alloc(bubble));
        bubble.Native = native;
        return native;
    }

    public static HostBubbleWindow From(ZcTrayItemBubbleWindowControl* native)
    {
        return (HostBubbleWindow)NativeHeap.State(native->m_state);
    }

    public static void Delete(ZcTrayItemBubbleWindowControl* native)
    {
        GCHandle.FromIntPtr(native->m_state).Free();
        Marshal.FreeHGlobal((IntPtr)native);
    }

    public bool Show(HostStatusBarItem item)
    {
        if (IsOpen)
        {
            return false;
        }
        object icons;
        object notify;
        if (item.StatusBar == null)
        {
            Closed(TrayItemBubbleWindowCloseReason.FailedToCreate);
            return false;
        }
        if (HostSystemVariables.TryGet("TRAYICONS", out icons) && Convert.ToInt32(icons) == 0)
        {
            Closed(TrayItemBubbleWindowCloseReason.NoIcons);
            return false;
        }
        if (HostSystemVariables.TryGet("TRAYNOTIFY", out notify) && Convert.ToInt32(notify) == 0)
        {
            Closed(TrayItemBubbleWindowCloseReason.NoNotifications);
            return false;
        }
        m_item = item;
        m_form = new Form();
        m_form.FormBorderStyle = FormBorderStyle.FixedSingle;
        m_form.ControlBox = false;
        m_form.ShowInTaskbar = false;
        m_form.StartPosition = FormStartPosition.Manual;
        m_form.Size = new Size(280, 110);
        Rectangle strip = item.StatusBar.Strip.RectangleToScreen(item.StatusBar.Strip.ClientRectangle);
        m_form.Location = new Point(Math.Max(0, strip.Right - m_form.Width), Math.Max(0, strip.Top - m_form.Height));
        Label title = new Label();
        title.Text = Title;
        title.Font = new Font(title.Font, FontStyle.Bold);
        title.SetBounds(8, 6, 230, 18);
        Label text = new Label();
        text.Text = Text + (Text2.Length > 0 ? "\n" + Text2 : "");
        text.SetBounds(8, 26, 260, 40);
        m_link = new LinkLabel();
        m_link.Text = HyperText.Length > 0 ? HyperText : HyperLink;
        m_link.SetBounds(8, 70, 260, 18);
        m_link.LinkClicked += (s, e) => ClickLink();
        m_close = new Button();
        m_close.Text = "x";
        m_close.SetBounds(246, 4, 24, 20);
        m_close.Click += (s, e) => ClickClose();
        m_form.Controls.AddRange(new Control[] { title, text, m_link, m_close });
        object timeout;
        int seconds = HostSystemVariables.TryGet("TRAYTIMEOUT", out timeout) ? Convert.ToInt32(timeout) : 0;
        if (seconds > 0)
        {
            m_timer = new Timer();
            m_timer.Interval = seconds * 1000;
            m_timer.Tick += (s, e) => Close(TrayItemBubbleWindowCloseReason.TimedOut);
            m_timer.Start();
        }
        HostDocumentManager.Instance.DocumentToBeDeactivated += OnDocumentDeactivated;
        m_form.Show();
        Open = this;
        return true;
    }

    /// <summary>
    /// The user clicks the hyperlink; a window without one has no link to click.
    /// </summary>
    public bool ClickLink()
    {
        if (!IsOpen || (HyperLink.Length == 0 && HyperText.Length == 0))
        {
            return false;
        }
        Close(TrayItemBubbleWindowCloseReason.HyperlinkClicked);
        return true;
    }

    /// <summary>
    /// The user clicks the close button.
    /// </summary>
    public void ClickClose()
    {
        Close(TrayItemBubbleWindowCloseReason.ClosedByUser);
    }

    private void OnDocumentDeactivated(HostDocument document)
    {
        Close(TrayItemBubbleWindowCloseReason.DocumentDeactivated);
    }

    public void Close(TrayItemBubbleWindowCloseReason reason)
    {
        if (Hide())
        {
            Closed(reason);
        }
    }

    /// <summary>
    /// Closes the window without telling the managed side, as destroying the control does.
    /// </summary>
    public void Destroy()
    {
        Hide();
    }

    private bool Hide()
    {
        if (!IsOpen)
        {
            return false;
        }
        HostDocumentManager.Instance.DocumentToBeDeactivated -= OnDocumentDeactivated;
        if (m_timer != null)
        {
            m_timer.Dispose();
            m_timer = null;
        }
        m_form.Close();
        m_form.Dispose();
        m_form = null;
        m_item.BubbleClosed(this);
        m_item = null;
        if (Open == this)
        {
            Open = null;
        }
        return true;
    }

    private void Closed(TrayItemBubbleWindowCloseReason reason)
    {
        TrayItemBubbleWindow owner = Owner as TrayItemBubbleWindow;
        if (owner != null)
        {
            HostReactor.Forward(() => owner.FireClosed(new TrayItemBubbleWindowClosedEventArgs(reason)));
        }
    }
}

namespace ZdWindows
{
    /// <summary>
    /// The native control's operator delete.
    /// </summary>
    internal static unsafe class ZcTrayItemBubbleWindowControl
    {
        internal static void delete(global::ZcTrayItemBubbleWindowControl* control)
        {
            HostBubbleWindow.Delete(control);
        }
    }
}
