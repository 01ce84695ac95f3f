// Stand-ins for the functions that the graphics-system Manager calls: the constructor and flag
// setter of the layer's native graphics-system reactor, and the host's graphics system.
using System;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.GraphicsSystem;

internal unsafe partial class Module1
{
    /// <summary>
    /// Constructs the reactor in place for the manager and registers it with the graphics system.
    /// </summary>
    internal static CGsReactorImpl* dti(CGsReactorImpl* reactor, Manager owner)
    {
        reactor = reactor->Initialize(owner);
        HostGraphicsSystem.Instance.AddReactor((HostGsReactor)NativeHeap.State(*(IntPtr*)reactor));
        return reactor;
    }

    internal static void dtl(CGsReactorImpl* reactor, int flag)
    {
        reactor->addFlag(flag);
    }

    /// <summary>
    /// Acquires the graphics kernel that meets the descriptor.
    /// </summary>
    internal static ZcGsGraphicsKernel* fsj(ZcGsKernelDescriptor* descriptor)
    {
        return HostGraphicsSystem.Instance.AcquireKernel(descriptor);
    }

    /// <summary>
    /// Releases a graphics kernel acquired with fsj.
    /// </summary>
    internal static void fsi(ZcGsGraphicsKernel* kernel)
    {
        HostGraphicsSystem.Instance.ReleaseKernel(kernel);
    }

    internal static ZcGsView* zcgsGetCurrentZcGsView(int viewportNumber)
    {
        return HostGraphicsSystem.Instance.CurrentView(viewportNumber);
    }

    /// <summary>
    /// The host keeps one view per viewport, and it is a 3D view.
    /// </summary>
    internal static ZcGsView* zcgsGetCurrent3dZcGsView(int viewportNumber)
    {
        return HostGraphicsSystem.Instance.CurrentView(viewportNumber);
    }

    internal static ZcGsView* zcgsObtainZcGsView(int viewportNumber, ZcGsKernelDescriptor* createIfNone)
    {
        return HostGraphicsSystem.Instance.ObtainView(viewportNumber, createIfNone);
    }

    internal static ZcGsModel* zcgsGetGsModel(TransientDrawingMode mode, int subDrawingMode, int viewportNumber)
    {
        return HostGraphicsSystem.Instance.GetModel(mode, subDrawingMode, viewportNumber);
    }

    internal static bool zcgsGetViewParameters(int viewportNumber, ZcGsView* view)
    {
        return HostGraphicsSystem.Instance.GetViewParameters(viewportNumber, view);
    }

    internal static bool zcgsSetViewParameters(int viewportNumber, ZcGsView* view, bool regenRequired, bool rescaleRequired, bool syncRequired)
    {
        return HostGraphicsSystem.Instance.SetViewParameters(viewportNumber, view, regenRequired, rescaleRequired, syncRequired);
    }

    /// <summary>
    /// The graphics system manager of the document's drawing window; null for a document the
    /// host has closed.
    /// </summary>
    internal static ZcGsManager* zcgsGetGsManager(ZcApDocument* document)
    {
        HostDocument host = HostDocument.From(document);
        return host.IsClosed ? null : HostGraphicsSystem.Instance.Manager(host);
    }
}
