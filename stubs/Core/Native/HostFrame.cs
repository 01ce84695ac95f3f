// Stand-in for the host CAD's main window: a WinForms form with the document tabs in the middle,
// docking sites for palette sets on its four sides and the application status bar at the bottom.
// It is created, and shown, at the host's start, with its document windows.
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed unsafe class HostFrame : HostWindow
{
    private static HostFrame s_instance;

    /// <summary>
    /// How many callers have turned the floating windows off; they show while this is 0.
    /// </summary>
    public static int FloatingWindowsOff;
    private static Icon s_smallIcon;
    private static Icon s_largeIcon;

    private HostFrame()
        : base(new Form())
    {
        Form = (Form)Control;
        Form.Text = "ZaldeLix";
        Form.StartPosition = FormStartPosition.Manual;
        Form.Bounds = new Rectangle(0, 0, 1024, 768);
        SetIcon((HICON__*)ApplicationIcon(false).Handle.ToPointer(), false);
        SetIcon((HICON__*)ApplicationIcon(true).Handle.ToPointer(), true);
        Documents = new TabControl();
        Documents.Dock = DockStyle.Fill;
        Form.Controls.Add(Documents);
        LeftDock = DockSite(DockStyle.Left);
        RightDock = DockSite(DockStyle.Right);
        TopDock = DockSite(DockStyle.Top);
        BottomDock = DockSite(DockStyle.Bottom);
        StatusStrip = new StatusStrip();
        StatusStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
        Form.Controls.Add(StatusStrip);
        Native = (CWnd*)NativeHeap.Alloc(this, (ulong)sizeof(CWnd));
        // What the user does to the frame reaches the layer's application event manager, as the
        // native frame's reactor passes it on.
        Form.Resize += delegate { OnSized(); };
        Form.Move += delegate { Events()?.FireWindowMoved(); };
        Form.VisibleChanged += delegate { Events()?.FireWindowVisibleChanged(); };
        Form.Show();
    }

    public static HostFrame Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new HostFrame();
            }
            return s_instance;
        }
    }

    public static bool Exists
    {
        get { return s_instance != null; }
    }

    public Form Form { get; private set; }
    public TabControl Documents { get; private set; }
    public StatusStrip StatusStrip { get; private set; }
    public Panel LeftDock { get; private set; }
    public Panel RightDock { get; private set; }
    public Panel TopDock { get; private set; }
    public Panel BottomDock { get; private set; }
    public CWnd* Native { get; private set; }

    /// <summary>
    /// The CAD's application icon, 16 or 32 pixels square.
    /// </summary>
    public static Icon ApplicationIcon(bool large)
    {
        if (s_smallIcon == null)
        {
            s_smallIcon = Icon.FromHandle(new Bitmap(SystemIcons.Application.ToBitmap(), 16, 16).GetHicon());
            s_largeIcon = Icon.FromHandle(new Bitmap(SystemIcons.Application.ToBitmap(), 32, 32).GetHicon());
        }
        return large ? s_largeIcon : s_smallIcon;
    }

    /// <summary>
    /// An empty docking site takes no room; it shows once a palette set docks in it.
    /// </summary>
    private Panel DockSite(DockStyle side)
    {
        Panel panel = new Panel();
        panel.Dock = side;
        panel.Visible = false;
        if (side == DockStyle.Left || side == DockStyle.Right)
        {
            panel.Width = 240;
        }
        else
        {
            panel.Height = 160;
        }
        Form.Controls.Add(panel);
        return panel;
    }

    private static EvnoTec.ZaldeLix.Internal.Reactors.ApplicationEventManager Events()
    {
        return EvnoTec.ZaldeLix.Internal.Reactors.ApplicationEventManager.Instance();
    }

    /// <summary>
    /// WM_SIZE: the sizing type (0 restored, 1 minimized, 2 maximized) and the new client size,
    /// which the CAD passes on through the layer's ribbon-update helper.
    /// </summary>
    private void OnSized()
    {
        int type = Form.WindowState == FormWindowState.Minimized ? 1 : Form.WindowState == FormWindowState.Maximized ? 2 : 0;
        HostRibbonUpdata.WindowSized(Handle, type, Form.ClientSize.Width, Form.ClientSize.Height);
    }
}
