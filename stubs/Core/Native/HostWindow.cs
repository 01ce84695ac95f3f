// Stand-in for a window of the host CAD as its native side sees it (an MFC CWnd): a WinForms
// control whose position, size, visibility and icons the Win32 calls read and change.
using System;
using System.Drawing;
using System.Windows.Forms;

internal class HostWindow
{
    private Icon m_smallIcon;
    private Icon m_bigIcon;

    public HostWindow(Control control)
    {
        Control = control;
        control.Tag = this;
    }

    public Control Control { get; private set; }

    /// <summary>
    /// The control that is placed on the screen: the window's own, unless it sits in a frame.
    /// </summary>
    protected virtual Control Frame
    {
        get { return Control; }
    }

    public IntPtr Handle
    {
        get { return Control.Handle; }
    }

    /// <summary>
    /// The window a handle names; null for a handle that names no window.
    /// </summary>
    public static HostWindow FromHandle(IntPtr handle)
    {
        Control control = handle == IntPtr.Zero ? null : Control.FromHandle(handle);
        return control == null ? null : control.Tag as HostWindow;
    }

    /// <summary>
    /// The window's rectangle in screen coordinates.
    /// </summary>
    public unsafe void GetWindowRect(tagRECT* rect)
    {
        Control frame = Frame;
        Rectangle bounds = frame.Parent == null ? frame.Bounds : frame.Parent.RectangleToScreen(frame.Bounds);
        rect->left = bounds.Left;
        rect->top = bounds.Top;
        rect->right = bounds.Right;
        rect->bottom = bounds.Bottom;
    }

    /// <summary>
    /// SWP_NOSIZE (1) keeps the size and SWP_NOMOVE (2) the position; a top-level window is placed
    /// in screen coordinates, a child in its parent's client coordinates.
    /// </summary>
    public bool SetWindowPos(int x, int y, int cx, int cy, uint flags)
    {
        Rectangle bounds = Frame.Bounds;
        if ((flags & 2) == 0)
        {
            bounds.Location = new Point(x, y);
        }
        if ((flags & 1) == 0)
        {
            bounds.Size = new Size(cx, cy);
        }
        Frame.Bounds = bounds;
        return true;
    }

    public bool IsVisible
    {
        get { return Frame.Visible; }
    }

    /// <summary>
    /// SW_HIDE (0) hides the window, any other command shows it; true when it was visible before.
    /// </summary>
    public bool ShowWindow(int command)
    {
        bool wasVisible = Frame.Visible;
        Frame.Visible = command != 0;
        Control.Visible = command != 0;
        return wasVisible;
    }

    public unsafe HICON__* GetIcon(bool big)
    {
        Icon icon = big ? m_bigIcon : m_smallIcon;
        return icon == null ? null : (HICON__*)icon.Handle.ToPointer();
    }

    /// <summary>
    /// Returns the icon it replaced; a form shows the small icon in its title bar.
    /// </summary>
    public unsafe HICON__* SetIcon(HICON__* handle, bool big)
    {
        HICON__* previous = GetIcon(big);
        Icon icon = handle == null ? null : Icon.FromHandle(new IntPtr(handle));
        if (big)
        {
            m_bigIcon = icon;
        }
        else
        {
            m_smallIcon = icon;
        }
        Form form = Control as Form;
        if (form != null && (!big || m_smallIcon == null))
        {
            form.Icon = icon ?? m_bigIcon;
        }
        return previous;
    }
}
