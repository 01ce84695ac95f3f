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
internal sealed class LayerGsReactor : HostGsReactor
{
    private readonly Manager m_owner;
    public int Flags;

    public LayerGsReactor(Manager owner)
    {
        m_owner = owner;
    }

    private bool Has(int flag)
    {
        return (Flags & flag) != 0;
    }

    public override unsafe void ViewWasCreated(ZcGsView* view)
    {
        if (Has(1)) m_owner.FireViewWasCreated(new ViewEventArgs(View.Create(new IntPtr(view), false, true)));
    }

    public override unsafe void ViewToBeDestroyed(ZcGsView* view)
    {
        if (Has(2)) m_owner.FireViewToBeDestroyed(new ViewEventArgs(View.Create(new IntPtr(view), false, true)));
    }

    public override unsafe void GsToBeUnloaded(ZcGsGraphicsKernel* kernel)
    {
        if (Has(4)) m_owner.FireGsToBeUnloaded(EventArgs.Empty);
    }

    public override void ConfigWasModified()
    {
        if (Has(8)) m_owner.FireConfigWasModified(EventArgs.Empty);
    }

    public override unsafe void ViewToBeUpdated(ZcGsView* view, int flags)
    {
        if (Has(0x10)) m_owner.FireViewToBeUpdated(new ViewUpdateEventArgs(View.Create(new IntPtr(view), false, true), (ViewUpdateFlags)flags));
    }

    public override unsafe void ViewWasUpdated(ZcGsView* view, int flags)
    {
        if (Has(0x20)) m_owner.FireViewWasUpdated(new ViewUpdateEventArgs(View.Create(new IntPtr(view), false, true), (ViewUpdateFlags)flags));
    }
}

/// <summary>
/// The layer's native graphics-system reactor; the layer allocates 32 bytes for it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
public unsafe struct CGsReactorImpl
{
    private IntPtr m_state;

    private LayerGsReactor Host { get { return (LayerGsReactor)NativeHeap.State(m_state); } }

    internal CGsReactorImpl* Initialize(Manager owner)
    {
        fixed (CGsReactorImpl* self = &this)
        {
            NativeHeap.Construct(self, new LayerGsReactor(owner));
            return self;
        }
    }

    public void addFlag(int flag) { Host.Flags |= flag; }
    public void removeFlag(int flag) { Host.Flags &= ~flag; }
}
