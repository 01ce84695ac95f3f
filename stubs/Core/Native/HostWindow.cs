// Stand-in for the host CAD's main frame window: a real WinForms window (under Xvfb here), made when
// the layer first asks for it. What the user does to it (sizing, moving, showing) is passed to the
// layer's application event manager, as the native frame's reactor does.
using System;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.Internal.Reactors;

internal sealed unsafe class HostWindow
{
    private static HostWindow s_mainFrame;

    /// <summary>
    /// How many callers have turned the floating windows off; they show while this is 0.
    /// </summary>
    public static int FloatingWindowsOff;

    private readonly Form m_form;

    private HostWindow(Form form)
    {
        m_form = form;
        Native = (CWnd*)NativeHeap.Alloc(this, (ulong)IntPtr.Size);
        m_form.Resize += delegate { OnSized(); };
        m_form.Move += delegate { Events()?.FireWindowMoved(); };
        m_form.VisibleChanged += delegate { Events()?.FireWindowVisibleChanged(); };
    }

    /// <summary>
    /// The application's main frame; made hidden on first use.
    /// </summary>
    public static HostWindow MainFrame
    {
        get
        {
            if (s_mainFrame == null)
            {
                Form form = new Form();
                form.Text = "ZaldeLix";
                form.ShowInTaskbar = false;
                s_mainFrame = new HostWindow(form);
                IntPtr handle = form.Handle;
            }
            return s_mainFrame;
        }
    }

    public CWnd* Native { get; private set; }

    public HWND__* Handle
    {
        get { return (HWND__*)m_form.Handle.ToPointer(); }
    }

    private static ApplicationEventManager Events()
    {
        return ApplicationEventManager.Instance();
    }

    /// <summary>
    /// WM_SIZE: the sizing type (0 restored, 1 minimized, 2 maximized) and the new client size.
    /// </summary>
    private void OnSized()
    {
        int type = m_form.WindowState == FormWindowState.Minimized ? 1 : m_form.WindowState == FormWindowState.Maximized ? 2 : 0;
        ApplicationEventManager events = Events();
        if (events != null)
        {
            events.FireWindowSized(Handle, type, m_form.ClientSize.Width, m_form.ClientSize.Height);
        }
    }
}
