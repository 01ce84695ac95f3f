// Stand-in for the host CAD's graphics system: the viewports' view parameters, the views and
// models it keeps per viewport of each document's drawing window (the viewport numbers the layer
// passes are those of the current document), the graphics kernel, and the notifications it sends
// its reactors. When a document closes, the graphics system drops the views of its window.
// Views, models and kernels are reference counted: the graphics system holds one reference to each
// view and model it keeps, and each caller that obtains one holds another until it releases it.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.GraphicsInterface;

internal sealed unsafe class HostGraphicsSystem
{
    /// <summary>
    /// The camera of a viewport or view.
    /// </summary>
    internal sealed class ViewParameters
    {
        public Point3d Position = new Point3d(0.0, 0.0, 1.0);
        public Point3d Target = Point3d.Origin;
        public Vector3d UpVector = new Vector3d(0.0, 1.0, 0.0);
        public double FieldWidth = 1.0;
        public double FieldHeight = 1.0;
        public bool Perspective;

        public void CopyFrom(ViewParameters other)
        {
            Position = other.Position;
            Target = other.Target;
            UpVector = other.UpVector;
            FieldWidth = other.FieldWidth;
            FieldHeight = other.FieldHeight;
            Perspective = other.Perspective;
        }
    }

    /// <summary>
    /// A document's drawing window: its viewports and the views kept for them.
    /// </summary>
    internal sealed class DrawingWindow
    {
        public readonly Dictionary<int, ViewParameters> Viewports = new Dictionary<int, ViewParameters>();
        public readonly Dictionary<int, GsView> Views = new Dictionary<int, GsView>();
    }

    internal sealed class GsView
    {
        public DrawingWindow Window;
        public int Viewport;
        public int References;
        public GsKernel Kernel;
        public ZcGsView* Native;
        public readonly ViewParameters Parameters = new ViewParameters();
    }

    internal sealed class GsModel
    {
        public string Key;
        public int References;
        public ZcGsModel* Native;
    }

    internal sealed class GsKernel
    {
        public int References;
        public ZcGsGraphicsKernel* Native;
    }

    /// <summary>
    /// The graphics system manager of one document.
    /// </summary>
    internal sealed class GsManager
    {
        public HostDocument Document;
        public ZcGsManager* Native;
    }

    /// <summary>
    /// The state of a kernel descriptor; the one kernel of the host meets every requirement.
    /// </summary>
    internal sealed class KernelRequirements
    {
    }

    private static HostGraphicsSystem s_instance;
    private readonly Dictionary<HostDocument, DrawingWindow> m_windows = new Dictionary<HostDocument, DrawingWindow>();
    private readonly Dictionary<string, GsModel> m_models = new Dictionary<string, GsModel>();
    private readonly List<HostGsReactor> m_reactors = new List<HostGsReactor>();
    private readonly Dictionary<HostDocument, GsManager> m_managers = new Dictionary<HostDocument, GsManager>();
    private GsKernel m_kernel;

    private HostGraphicsSystem()
    {
        HostDocumentManager.Instance.DocumentToBeDestroyed += OnDocumentToBeDestroyed;
    }

    public static HostGraphicsSystem Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new HostGraphicsSystem();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// The graphics system manager of the document, made with its first use; it lives as long as
    /// the host.
    /// </summary>
    public ZcGsManager* Manager(HostDocument document)
    {
        GsManager manager;
        if (!m_managers.TryGetValue(document, out manager))
        {
            manager = new GsManager();
            manager.Document = document;
            manager.Native = (ZcGsManager*)NativeHeap.Alloc(manager, (ulong)sizeof(ZcGsManager));
            m_managers.Add(document, manager);
        }
        return manager.Native;
    }

    /// <summary>
    /// How many regenerations the viewport updates asked for.
    /// </summary>
    public int RegenCount { get; private set; }

    public void AddReactor(HostGsReactor reactor)
    {
        if (!m_reactors.Contains(reactor))
        {
            m_reactors.Add(reactor);
        }
    }

    private void Notify(Action<HostGsReactor> notification)
    {
        foreach (HostGsReactor reactor in m_reactors.ToArray())
        {
            notification(reactor);
        }
    }

    /// <summary>
    /// The drawing window of the current document; null when no document is current.
    /// </summary>
    private DrawingWindow Current
    {
        get
        {
            HostDocument document = HostDocumentManager.Instance.Active;
            if (document == null)
            {
                return null;
            }
            DrawingWindow window;
            if (!m_windows.TryGetValue(document, out window))
            {
                window = new DrawingWindow();
                m_windows.Add(document, window);
            }
            return window;
        }
    }

    /// <summary>
    /// The parameters of a viewport of the current document; viewports are numbered from 1 and
    /// come into being when first used. Null for a number below 1 or without a current document.
    /// </summary>
    public ViewParameters Viewport(int viewportNumber)
    {
        DrawingWindow window = Current;
        if (viewportNumber < 1 || window == null)
        {
            return null;
        }
        ViewParameters parameters;
        if (!window.Viewports.TryGetValue(viewportNumber, out parameters))
        {
            parameters = new ViewParameters();
            window.Viewports.Add(viewportNumber, parameters);
        }
        return parameters;
    }

    /// <summary>
    /// The kernel that meets the descriptor; the one graphics kernel of the host meets every
    /// descriptor. The caller holds a reference until it releases the kernel.
    /// </summary>
    public ZcGsGraphicsKernel* AcquireKernel(ZcGsKernelDescriptor* descriptor)
    {
        if (m_kernel == null)
        {
            m_kernel = new GsKernel();
            m_kernel.Native = (ZcGsGraphicsKernel*)NativeHeap.Alloc(m_kernel, (ulong)sizeof(ZcGsGraphicsKernel));
        }
        m_kernel.References++;
        return m_kernel.Native;
    }

    /// <summary>
    /// Drops a reference; with the last one the graphics system is unloaded.
    /// </summary>
    public void ReleaseKernel(ZcGsGraphicsKernel* kernel)
    {
        GsKernel state = kernel->Host;
        if (--state.References == 0)
        {
            Notify(r => r.GsToBeUnloaded(kernel));
            if (m_kernel == state)
            {
                m_kernel = null;
            }
            NativeHeap.Free(kernel);
        }
    }

    /// <summary>
    /// The view the graphics system keeps for the viewport; null when it has none.
    /// </summary>
    public ZcGsView* CurrentView(int viewportNumber)
    {
        DrawingWindow window = Current;
        GsView view;
        return window != null && window.Views.TryGetValue(viewportNumber, out view) ? view.Native : null;
    }

    /// <summary>
    /// The view of the viewport, made with a kernel that meets the descriptor when there is none
    /// yet; the caller holds a reference to it. Null for a number below 1.
    /// </summary>
    public ZcGsView* ObtainView(int viewportNumber, ZcGsKernelDescriptor* descriptor)
    {
        ViewParameters parameters = Viewport(viewportNumber);
        if (parameters == null)
        {
            return null;
        }
        DrawingWindow window = Current;
        GsView view;
        if (!window.Views.TryGetValue(viewportNumber, out view))
        {
            view = new GsView();
            view.Window = window;
            view.Viewport = viewportNumber;
            view.Parameters.CopyFrom(parameters);
            view.Kernel = AcquireKernel(descriptor)->Host;
            view.References = 1;
            view.Native = (ZcGsView*)NativeHeap.Alloc(view, (ulong)sizeof(ZcGsView));
            window.Views.Add(viewportNumber, view);
            ZcGsView* created = view.Native;
            Notify(r => r.ViewWasCreated(created));
        }
        view.References++;
        return view.Native;
    }

    /// <summary>
    /// Drops a reference to the view; the last one destroys it and releases its kernel.
    /// </summary>
    public void ReleaseView(ZcGsView* native)
    {
        GsView view = native->Host;
        if (--view.References == 0)
        {
            Notify(r => r.ViewToBeDestroyed(native));
            GsView kept;
            if (view.Window.Views.TryGetValue(view.Viewport, out kept) && kept == view)
            {
                view.Window.Views.Remove(view.Viewport);
            }
            ReleaseKernel(view.Kernel.Native);
            NativeHeap.Free(native);
        }
    }

    /// <summary>
    /// The document's window goes away: the graphics system drops its references to the window's
    /// views.
    /// </summary>
    private void OnDocumentToBeDestroyed(HostDocument document)
    {
        DrawingWindow window;
        if (m_windows.TryGetValue(document, out window))
        {
            m_windows.Remove(document);
            foreach (GsView view in new List<GsView>(window.Views.Values))
            {
                window.Views.Remove(view.Viewport);
                ReleaseView(view.Native);
            }
        }
    }

    /// <summary>
    /// The model for the drawing mode, sub-mode and viewport, made when there is none yet; the
    /// caller holds a reference to it.
    /// </summary>
    public ZcGsModel* GetModel(TransientDrawingMode mode, int subDrawingMode, int viewportNumber)
    {
        string key = mode + "/" + subDrawingMode + "/" + viewportNumber;
        GsModel model;
        if (!m_models.TryGetValue(key, out model))
        {
            model = new GsModel();
            model.Key = key;
            model.References = 1;
            model.Native = (ZcGsModel*)NativeHeap.Alloc(model, (ulong)sizeof(ZcGsModel));
            m_models.Add(key, model);
        }
        model.References++;
        return model.Native;
    }

    public void ReleaseModel(ZcGsModel* native)
    {
        GsModel model = native->Host;
        if (--model.References == 0)
        {
            m_models.Remove(model.Key);
            NativeHeap.Free(native);
        }
    }

    /// <summary>
    /// Gives the view the viewport's parameters; false without a view or for a number below 1.
    /// </summary>
    public bool GetViewParameters(int viewportNumber, ZcGsView* view)
    {
        ViewParameters parameters = Viewport(viewportNumber);
        if (view == null || parameters == null)
        {
            return false;
        }
        view->Host.Parameters.CopyFrom(parameters);
        return true;
    }

    /// <summary>
    /// Gives the viewport the view's parameters. The view the graphics system keeps for the
    /// viewport, when it is another one, follows, with the update notifications (camera changed);
    /// then the document tells that its view changed. False without a view or for a number below 1.
    /// </summary>
    public bool SetViewParameters(int viewportNumber, ZcGsView* view, bool regenRequired, bool rescaleRequired, bool syncRequired)
    {
        ViewParameters parameters = Viewport(viewportNumber);
        if (view == null || parameters == null)
        {
            return false;
        }
        parameters.CopyFrom(view->Host.Parameters);
        GsView current;
        if (Current.Views.TryGetValue(viewportNumber, out current) && current.Native != view)
        {
            ZcGsView* currentNative = current.Native;
            Notify(r => r.ViewToBeUpdated(currentNative, 1));
            current.Parameters.CopyFrom(parameters);
            Notify(r => r.ViewWasUpdated(currentNative, 1));
        }
        if (regenRequired)
        {
            RegenCount++;
        }
        HostDocumentManager.Instance.Active.OnViewChanged();
        return true;
    }

    /// <summary>
    /// The configuration's hardware acceleration (GRAPHICSCONFIG).
    /// </summary>
    public bool HardwareAcceleration = true;

    /// <summary>
    /// Something outside changed the graphics system's configuration.
    /// </summary>
    public void OnConfigWasModified()
    {
        Notify(r => r.ConfigWasModified());
    }
}
