// Stand-ins for the native structs of the host's graphics system (views, models, graphics kernels
// and their descriptors), and for the layer's native graphics-system reactor, which forwards the
// host's notifications to the Manager's Fire* methods for the events that have handlers.
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.GraphicsSystem;

/// <summary>
/// The graphics system manager of a document's drawing window.
/// </summary>
public unsafe struct ZcGsManager
{
    private IntPtr m_state;

    internal HostGraphicsSystem.GsManager Host { get { return (HostGraphicsSystem.GsManager)NativeHeap.State(m_state); } }

    /// <summary>
    /// The size in device pixels of the display area, the document's drawing window.
    /// </summary>
    public void displaySize(int* width, int* height)
    {
        *width = (int)HostViewport.Width;
        *height = (int)HostViewport.Height;
    }
}
public struct ZcGsManager2 { }
public struct ZcGsReactor { }

public unsafe struct ZcGsView
{
    private IntPtr m_state;

    internal HostGraphicsSystem.GsView Host { get { return (HostGraphicsSystem.GsView)NativeHeap.State(m_state); } }
}

public unsafe struct ZcGsModel
{
    private IntPtr m_state;

    internal HostGraphicsSystem.GsModel Host { get { return (HostGraphicsSystem.GsModel)NativeHeap.State(m_state); } }
}

public unsafe struct ZcGsGraphicsKernel
{
    private IntPtr m_state;

    internal HostGraphicsSystem.GsKernel Host { get { return (HostGraphicsSystem.GsKernel)NativeHeap.State(m_state); } }
}

/// <summary>
/// A kernel descriptor: the requirements a graphics kernel must meet.
/// </summary>
public unsafe struct ZcGsKernelDescriptor
{
    private IntPtr m_state;

    internal HostGraphicsSystem.KernelRequirements Host { get { return (HostGraphicsSystem.KernelRequirements)NativeHeap.State(m_state); } }
}

/// <summary>
/// The graphics system's reactor notifications; the base does nothing, as the native base class.
/// </summary>
internal class HostGsReactor
{
    public virtual unsafe void ViewWasCreated(ZcGsView* view) { }
    public virtual unsafe void ViewToBeDestroyed(ZcGsView* view) { }
    public virtual unsafe void ViewToBeUpdated(ZcGsView* view, int flags) { }
    public virtual unsafe void ViewWasUpdated(ZcGsView* view, int flags) { }
    public virtual unsafe void GsToBeUnloaded(ZcGsGraphicsKernel* kernel) { }
    public virtual void ConfigWasModified() { }
}

/// <summary>
/// The layer's graphics-system reactor. Flags: ViewWasCreated 1, ViewToBeDestroyed 2,
/// GsToBeUnloaded 4, ConfigWasModified 8, ViewToBeUpdated 0x10, ViewWasUpdated 0x20. The views it
/// passes are not owned by their wrappers.
/// </summary>
internal sealed unsafe class LayerGsReactor : HostGsReactor
{
    private readonly CGsReactorImpl* m_native;
    public int Flags;

    public LayerGsReactor(CGsReactorImpl* native)
    {
        m_native = native;
    }

    private Manager Owner
    {
        get { return m_native->Owner; }
    }

    private bool Has(int flag)
    {
        return (Flags & flag) != 0;
    }

    public override unsafe void ViewWasCreated(ZcGsView* view)
    {
        if (Has(1)) Owner.FireViewWasCreated(new ViewEventArgs(View.Create(new IntPtr(view), false, true)));
    }

    public override unsafe void ViewToBeDestroyed(ZcGsView* view)
    {
        if (Has(2)) Owner.FireViewToBeDestroyed(new ViewEventArgs(View.Create(new IntPtr(view), false, true)));
    }

    public override unsafe void GsToBeUnloaded(ZcGsGraphicsKernel* kernel)
    {
        if (Has(4)) Owner.FireGsToBeUnloaded(EventArgs.Empty);
    }

    public override void ConfigWasModified()
    {
        if (Has(8)) Owner.FireConfigWasModified(EventArgs.Empty);
    }

    public override unsafe void ViewToBeUpdated(ZcGsView* view, int flags)
    {
        if (Has(0x10)) Owner.FireViewToBeUpdated(new ViewUpdateEventArgs(View.Create(new IntPtr(view), false, true), (ViewUpdateFlags)flags));
    }

    public override unsafe void ViewWasUpdated(ZcGsView* view, int flags)
    {
        if (Has(0x20)) Owner.FireViewWasUpdated(new ViewUpdateEventArgs(View.Create(new IntPtr(view), false, true), (ViewUpdateFlags)flags));
    }
}

/// <summary>
/// The layer's native graphics-system reactor; the layer allocates 32 bytes for it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
public unsafe struct CGsReactorImpl
{
    private IntPtr m_state;
    private om m_owner;

    private LayerGsReactor Host { get { return (LayerGsReactor)NativeHeap.State(m_state); } }

    /// <summary>
    /// The Manager, kept in the reactor's gcroot slot through the layer's Module1 handle functions
    /// (dtv, dtt, dtr).
    /// </summary>
    internal Manager Owner
    {
        get { fixed (om* slot = &m_owner) { return Module1.dtr(slot); } }
    }

    internal CGsReactorImpl* Initialize(Manager owner)
    {
        fixed (CGsReactorImpl* self = &this)
        {
            Module1.dtt(Module1.dtv(&self->m_owner), owner);
            NativeHeap.Construct(self, new LayerGsReactor(self));
            return self;
        }
    }

    public void addFlag(int flag) { Host.Flags |= flag; }
    public void removeFlag(int flag) { Host.Flags &= ~flag; }
}
