// Stand-in for the host CAD's document windows: each open drawing has a window, a tab of the main
// window's document area, and plug-ins add windows of their own. A window floats in a frame of
// its own and docks back: the host's commands FLOATWINDOW and DOCKWINDOW, which it has from its
// start, do that to the active window, which stays active. The host activates the window of the active
// document, closes a drawing's window by closing its document, and tells the layer's collection
// when a window is activated, moved, resized, floated or docked, and a window's reactor when the
// window is loaded (first shown) and updated (after each command of its document).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Windows;

internal sealed unsafe class HostDocWindow : HostWindow
{
    private readonly string m_title;
    private IntPtr m_titleBuffer;
    private bool m_loaded;

    public HostDocWindow(HostDocument document, string title)
        : base(new Panel())
    {
        Document = document;
        m_title = title;
        Control.Dock = DockStyle.Fill;
        Page = new TabPage(Title);
        Page.Controls.Add(Control);
        Native = (ZcApDocWindow*)NativeHeap.Alloc(this, (ulong)sizeof(ZcApDocWindow));
        Control.HandleCreated += (s, e) => OnLoaded();
        Control.SizeChanged += (s, e) => HostDocWindows.Instance.Raise(c => c.FireDocumentWindowSizeChanged(Native));
        if (document != null)
        {
            document.CommandEnded += n => Updated();
            document.CommandCancelled += n => Updated();
        }
    }

    public static HostDocWindow From(void* window)
    {
        return (HostDocWindow)NativeHeap.State(*(IntPtr*)window);
    }

    /// <summary>
    /// The drawing shown, or null for a plug-in's window.
    /// </summary>
    public HostDocument Document { get; private set; }
    public ZcApDocWindow* Native { get; private set; }
    public TabPage Page { get; private set; }
    public Form FloatingFrame { get; private set; }

    /// <summary>
    /// The managed DocumentWindow that hears Loaded and Updated, through the window's reactor.
    /// </summary>
    public DocumentWindow Reactor { get; set; }

    /// <summary>
    /// A plug-in's WPF window, which hears OnCreate, OnLoad, OnActivate and OnDestroy. It is seen as
    /// a WPF window only in the OnWpf* methods, which run for it alone: where that type can't load
    /// (no WPF), the host's other windows still work.
    /// </summary>
    public DocumentWindow Wpf { get; set; }

    public string Title
    {
        get { return Document != null ? Path.GetFileName(Document.FileName) : m_title; }
    }

    public char* TitleBuffer
    {
        get
        {
            if (m_titleBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(m_titleBuffer);
            }
            m_titleBuffer = Marshal.StringToHGlobalUni(Title);
            return (char*)m_titleBuffer;
        }
    }

    public bool IsFloating
    {
        get { return FloatingFrame != null; }
    }

    protected override Control Frame
    {
        get { return FloatingFrame ?? Control; }
    }

    /// <summary>
    /// A drawing's window does not update while its document is closed.
    /// </summary>
    public bool CanUpdate
    {
        get { return Document == null || !Document.IsClosed; }
    }

    /// <summary>
    /// The window of the document a command runs in cannot close until the command ends.
    /// </summary>
    public bool CanClose
    {
        get { return Document == null || !(HostCommandLine.CommandActive && HostDocumentManager.Instance.Active == Document); }
    }

    private void OnLoaded()
    {
        if (m_loaded)
        {
            return;
        }
        m_loaded = true;
        if (Wpf != null)
        {
            OnWpfLoad();
        }
        if (Reactor != null)
        {
            HostReactor.Forward(Reactor.OnDocumentWindowLoaded);
        }
    }

    private void OnWpfLoad()
    {
        HostReactor.Forward(((WPFDocumentWindow)Wpf).OnLoad);
    }

    public void OnWpfActivate()
    {
        HostReactor.Forward(((WPFDocumentWindow)Wpf).OnActivate);
    }

    public void OnWpfDestroy()
    {
        HostReactor.Forward(((WPFDocumentWindow)Wpf).OnDestroy);
    }

    private void Updated()
    {
        Page.Text = Title;
        if (Reactor != null)
        {
            HostReactor.Forward(Reactor.OnDocumentWindowUpdated);
        }
    }

    /// <summary>
    /// The window moves to a frame of its own at the same place on the screen.
    /// </summary>
    public void Float()
    {
        if (IsFloating)
        {
            return;
        }
        System.Drawing.Rectangle bounds = Control.Parent.RectangleToScreen(Control.Bounds);
        HostDocWindows.Instance.RemovePage(this);
        FloatingFrame = new Form();
        FloatingFrame.Text = Title;
        FloatingFrame.StartPosition = FormStartPosition.Manual;
        FloatingFrame.Bounds = bounds;
        FloatingFrame.Owner = HostFrame.Instance.Form;
        FloatingFrame.Controls.Add(Control);
        FloatingFrame.LocationChanged += (s, e) => HostDocWindows.Instance.Raise(c => c.FireDocumentWindowMoved(Native));
        FloatingFrame.Activated += (s, e) => HostDocWindows.Instance.Activated(this);
        FloatingFrame.FormClosing += (s, e) =>
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                HostDocWindows.Instance.Close(this);
            }
        };
        FloatingFrame.Show();
        HostDocWindows.Instance.Raise(c => c.FireDocumentWindowFloated(Native));
    }

    public void Dock()
    {
        if (!IsFloating)
        {
            return;
        }
        HostDocWindows.Instance.Raise(c => c.FireDocumentWindowToBeDocked(Native));
        Form frame = FloatingFrame;
        FloatingFrame = null;
        frame.Controls.Remove(Control);
        Page.Controls.Add(Control);
        HostFrame.Instance.Documents.TabPages.Add(Page);
        HostFrame.Instance.Documents.SelectedTab = Page;
        frame.Dispose();
        HostDocWindows.Instance.Raise(c => c.FireDocumentWindowDocked(Native));
    }

    public void Destroy()
    {
        if (FloatingFrame != null)
        {
            FloatingFrame.Dispose();
            FloatingFrame = null;
        }
        HostFrame.Instance.Documents.TabPages.Remove(Page);
        Page.Dispose();
        if (m_titleBuffer != IntPtr.Zero)
        {
            Marshal.FreeHGlobal(m_titleBuffer);
            m_titleBuffer = IntPtr.Zero;
        }
    }
}

/// <summary>
/// The document windows of the main window, in order, and the layer's collection that hears of
/// them.
/// </summary>
internal sealed unsafe class HostDocWindows
{
    private static HostDocWindows s_instance;
    private readonly List<HostDocWindow> m_windows = new List<HostDocWindow>();
    private bool m_activating;

    private static readonly EvnoTec.ZaldeLix.Runtime.CommandInvokeHandler s_float = () => FloatOrDock(true);
    private static readonly EvnoTec.ZaldeLix.Runtime.CommandInvokeHandler s_dock = () => FloatOrDock(false);

    private HostDocWindows()
    {
        s_instance = this;
        HostDocumentManager manager = HostDocumentManager.Instance;
        Register("FLOATWINDOW", s_float);
        Register("DOCKWINDOW", s_dock);
        foreach (HostDocument document in manager.Documents)
        {
            Add(new HostDocWindow(document, null));
        }
        manager.DocumentCreated += d => Add(new HostDocWindow(d, null));
        manager.DocumentToBeDestroyed += d =>
        {
            HostDocWindow window = m_windows.Find(w => w.Document == d);
            if (window != null)
            {
                Remove(window);
            }
        };
        manager.DocumentActivated += d =>
        {
            HostDocWindow window = m_windows.Find(w => w.Document == d);
            if (window != null)
            {
                Activate(window);
            }
        };
        HostFrame.Instance.Documents.SelectedIndexChanged += (s, e) =>
        {
            TabPage page = HostFrame.Instance.Documents.SelectedTab;
            HostDocWindow window = m_windows.Find(w => w.Page == page);
            if (window != null)
            {
                Activated(window);
            }
        };
        HostFrame.Instance.Form.LocationChanged += (s, e) =>
        {
            HostDocWindow active = Active;
            if (active != null && !active.IsFloating)
            {
                Raise(c => c.FireDocumentWindowMoved(active.Native));
            }
        };
        if (manager.Active != null)
        {
            Activate(m_windows.Find(w => w.Document == manager.Active));
        }
    }

    /// <summary>
    /// The host's own commands for what the user does with the mouse: drag the active window's
    /// tab out of the main window, or dock its frame back.
    /// </summary>
    private static void Register(string name, EvnoTec.ZaldeLix.Runtime.CommandInvokeHandler handler)
    {
        HostCommandTable.Command command = new HostCommandTable.Command();
        command.GroupName = "HOST";
        command.GlobalName = name;
        command.LocalName = name;
        command.Handler = handler;
        HostCommandTable.Instance.Add(command);
    }

    private static void FloatOrDock(bool floating)
    {
        HostDocWindow window = Instance.Active;
        if (window == null)
        {
            HostCommandLine.Write("No document window is active.\n");
        }
        else if (floating)
        {
            window.Float();
        }
        else if (!window.IsFloating)
        {
            HostCommandLine.Write("The active document window is not floating.\n");
        }
        else
        {
            window.Dock();
        }
        if (window != null)
        {
            // The main window's document frame changed.
            EvnoTec.ZaldeLix.Internal.Reactors.ApplicationEventManager.Instance().FireDocumentFrameChanged();
        }
    }

    public static HostDocWindows Instance
    {
        get
        {
            if (s_instance == null)
            {
                new HostDocWindows();
            }
            return s_instance;
        }
    }

    public MultiDocWindowCollection Collection { get; set; }
    public HostDocWindow Active { get; private set; }

    public List<HostDocWindow> Windows
    {
        get { return m_windows; }
    }

    public void Raise(Action<MultiDocWindowCollection> fire)
    {
        MultiDocWindowCollection collection = Collection;
        if (collection != null)
        {
            HostReactor.Forward(() => fire(collection));
        }
    }

    public void Add(HostDocWindow window)
    {
        m_windows.Add(window);
        HostFrame.Instance.Documents.TabPages.Add(window.Page);
        window.Control.CreateControl();
    }

    /// <summary>
    /// A drawing's window closes with its document; a plug-in's window closes at once.
    /// </summary>
    public void Close(HostDocWindow window)
    {
        if (window.Document != null)
        {
            HostDocumentManager.Instance.Close(window.Document);
        }
        else
        {
            Remove(window);
        }
    }

    private void Remove(HostDocWindow window)
    {
        m_windows.Remove(window);
        if (Active == window)
        {
            Active = null;
        }
        if (window.Wpf != null)
        {
            window.OnWpfDestroy();
        }
        window.Destroy();
        MultiDocWindowCollection collection = Collection;
        if (collection != null)
        {
            HostReactor.Forward(() => collection.RemoveDocumentWindow(window.Native));
        }
        NativeHeap.Free(window.Native);
    }

    /// <summary>
    /// Takes a floated window's tab out of the main window: the tab selected instead does not
    /// become the active window.
    /// </summary>
    public void RemovePage(HostDocWindow window)
    {
        m_activating = true;
        try
        {
            HostFrame.Instance.Documents.TabPages.Remove(window.Page);
        }
        finally
        {
            m_activating = false;
        }
    }

    /// <summary>
    /// Brings the window to the front; a drawing's window makes its document the active one.
    /// </summary>
    public void Activate(HostDocWindow window)
    {
        if (window.IsFloating)
        {
            window.FloatingFrame.Activate();
        }
        else
        {
            HostFrame.Instance.Documents.SelectedTab = window.Page;
        }
        Activated(window);
    }

    /// <summary>
    /// The user brought the window to the front.
    /// </summary>
    public void Activated(HostDocWindow window)
    {
        if (Active == window || m_activating)
        {
            return;
        }
        m_activating = true;
        try
        {
            Active = window;
            if (window.Document != null && HostDocumentManager.Instance.Active != window.Document)
            {
                HostDocumentManager.Instance.Activate(window.Document);
            }
            if (window.Wpf != null)
            {
                window.OnWpfActivate();
            }
            IntPtr frame = window.IsFloating ? window.FloatingFrame.Handle : HostFrame.Instance.Handle;
            Raise(c => c.FireDocumentWindowActivated(window.Native, frame));
        }
        finally
        {
            m_activating = false;
        }
    }
}

/// <summary>
/// The state of a native iterator: the windows when it was made, and its position.
/// </summary>
internal sealed class HostDocWindowIterator
{
    public HostDocWindow[] Windows;
    public int Position;
}
