// Stand-ins for the native structs of the host's publishing services (the publish reactor manager,
// the 3D DWF navigation tree), and for the layer's native publish, publish-UI and DWF-metadata
// reactors, which forward the host's notifications to the Publisher's Fire* methods for the
// events that have handlers (their flag bits).
using System;
using EvnoTec.ZaldeLix.Internal.PlottingServices;
using EvnoTec.ZaldeLix.PlottingServices;
using EvnoTec.ZaldeLix.Publishing;

public struct ZcPublishReactor { }
public struct Zc3dDwfNavTreeNode { }

/// <summary>
/// The host's publish reactor manager, through which publish reactors are registered.
/// </summary>
public unsafe struct ZcPublishReactorMgr
{
    private IntPtr m_state;

    private HostPublisher Host { get { return (HostPublisher)NativeHeap.State(m_state); } }

    public void addReactor(ZcPublishReactor* reactor)
    {
        Host.AddReactor((HostPublishReactor)NativeHeap.State(*(IntPtr*)reactor));
    }

    public void removeReactor(ZcPublishReactor* reactor)
    {
        Host.RemoveReactor((HostPublishReactor)NativeHeap.State(*(IntPtr*)reactor));
    }
}

/// <summary>
/// The native publish reactor's notifications; the base does nothing, as the native base class.
/// </summary>
internal class HostPublishReactor
{
    public virtual unsafe void AboutToBeginBackgroundPublishing(ZcPlDSDData* dsdData) { }
    public virtual unsafe void AboutToBeginPublishing(ZcPlDSDData* dsdData) { }
    public virtual unsafe void BeginPublishingSheet(ZcPlDSDEntry* dsdEntry) { }
    public virtual void BeginAggregation() { }
    public virtual void AboutToEndPublishing() { }
    public virtual void AboutToMoveFile() { }
    public virtual void EndPublish() { }
    public virtual void CancelledOrFailedPublishing() { }
}

/// <summary>
/// The DWF metadata manager's reactor notifications.
/// </summary>
internal class HostDwfMetadataReactor
{
    public virtual void BeginSheet() { }
    public virtual void BeginEntity() { }
    public virtual void EndEntity() { }
    public virtual void EndSheet() { }
}

/// <summary>
/// The publish dialogs' reactor notifications.
/// </summary>
internal class HostPublishUIReactor
{
    public virtual void InitPublishOptionsDialog() { }
}

/// <summary>
/// The layer's publish reactor. Flags: AboutToBeginBackgroundPublishing 1, AboutToBeginPublishing
/// 2, BeginPublishingSheet 4, BeginAggregation 8, AboutToEndPublishing 16, AboutToMoveFile 32,
/// EndPublish 64, CancelledOrFailedPublishing 128. The wrappers it passes do not own the host's
/// objects.
/// </summary>
internal sealed class LayerPublishReactor : HostPublishReactor
{
    private readonly Publisher m_owner;
    public int Flags;

    public LayerPublishReactor(Publisher owner)
    {
        m_owner = owner;
    }

    private bool Has(int flag)
    {
        return (Flags & flag) != 0;
    }

    public override unsafe void AboutToBeginBackgroundPublishing(ZcPlDSDData* dsdData)
    {
        if (Has(1)) m_owner.FireAboutToBeginBackgroundPublishing(new AboutToBeginBackgroundPublishingEventArgs(new DsdData(new IntPtr(dsdData), false)));
    }

    public override unsafe void AboutToBeginPublishing(ZcPlDSDData* dsdData)
    {
        if (Has(2)) m_owner.FireAboutToBeginPublishing(new AboutToBeginPublishingEventArgs(new DsdData(new IntPtr(dsdData), false)));
    }

    public override unsafe void BeginPublishingSheet(ZcPlDSDEntry* dsdEntry)
    {
        if (Has(4)) m_owner.FireBeginPublishingSheet(new BeginPublishingSheetEventArgs(new DsdEntry(new IntPtr(dsdEntry), false)));
    }

    public override void BeginAggregation()
    {
        if (Has(8)) m_owner.FireBeginAggregation(new BeginAggregationEventArgs());
    }

    public override void AboutToEndPublishing()
    {
        if (Has(16)) m_owner.FireAboutToEndPublishing(new PublishEventArgs());
    }

    public override void AboutToMoveFile()
    {
        if (Has(32)) m_owner.FireAboutToMoveFile(new PublishEventArgs());
    }

    public override void EndPublish()
    {
        if (Has(64)) m_owner.FireEndPublish(new PublishEventArgs());
    }

    public override void CancelledOrFailedPublishing()
    {
        if (Has(128)) m_owner.FireCancelledOrFailedPublishing(new PublishEventArgs());
    }
}

/// <summary>
/// The layer's DWF metadata reactor. Flags: BeginSheet 1, BeginEntity 2, EndEntity 4, EndSheet 8.
/// </summary>
internal sealed class LayerDwfMetadataReactor : HostDwfMetadataReactor
{
    private readonly Publisher m_owner;
    public int Flags;

    public LayerDwfMetadataReactor(Publisher owner)
    {
        m_owner = owner;
    }

    private bool Has(int flag)
    {
        return (Flags & flag) != 0;
    }

    public override void BeginSheet()
    {
        if (Has(1)) m_owner.FireBeginSheet(new PublishSheetEventArgs());
    }

    public override void BeginEntity()
    {
        if (Has(2)) m_owner.FireBeginEntity(new PublishEntityEventArgs());
    }

    public override void EndEntity()
    {
        if (Has(4)) m_owner.FireEndEntity(new PublishEntityEventArgs());
    }

    public override void EndSheet()
    {
        if (Has(8)) m_owner.FireEndSheet(new PublishSheetEventArgs());
    }
}

/// <summary>
/// The layer's publish-UI reactor. Flag: InitPublishOptionsDialog 1.
/// </summary>
internal sealed class LayerPublishUIReactor : HostPublishUIReactor
{
    private readonly Publisher m_owner;
    public int Flags;

    public LayerPublishUIReactor(Publisher owner)
    {
        m_owner = owner;
    }

    public override void InitPublishOptionsDialog()
    {
        if ((Flags & 1) != 0) m_owner.FireInitPublishOptionsDialog(new PublishUIEventArgs());
    }
}

/// <summary>
/// The layer's native publish reactor (a ZcPublishReactor).
/// </summary>
public unsafe struct MgPublishReactor
{
    private IntPtr m_state;

    private LayerPublishReactor Host { get { return (LayerPublishReactor)NativeHeap.State(m_state); } }

    internal MgPublishReactor* Initialize(Publisher owner)
    {
        fixed (MgPublishReactor* self = &this)
        {
            NativeHeap.Construct(self, new LayerPublishReactor(owner));
            return self;
        }
    }

    public void addFlag(int flag) { Host.Flags |= flag; }
    public void removeFlag(int flag) { Host.Flags &= ~flag; }
}

/// <summary>
/// The layer's native DWF metadata manager reactor.
/// </summary>
public unsafe struct MgDwfMetadataManagerReactor
{
    private IntPtr m_state;

    private LayerDwfMetadataReactor Host { get { return (LayerDwfMetadataReactor)NativeHeap.State(m_state); } }

    internal MgDwfMetadataManagerReactor* Initialize(Publisher owner)
    {
        fixed (MgDwfMetadataManagerReactor* self = &this)
        {
            NativeHeap.Construct(self, new LayerDwfMetadataReactor(owner));
            return self;
        }
    }

    public void addFlag(int flag) { Host.Flags |= flag; }
    public void removeFlag(int flag) { Host.Flags &= ~flag; }
}

/// <summary>
/// The layer's native publish-UI reactor.
/// </summary>
public unsafe struct MgPublishUIReactor
{
    private IntPtr m_state;

    private LayerPublishUIReactor Host { get { return (LayerPublishUIReactor)NativeHeap.State(m_state); } }

    internal MgPublishUIReactor* Initialize(Publisher owner)
    {
        fixed (MgPublishUIReactor* self = &this)
        {
            NativeHeap.Construct(self, new LayerPublishUIReactor(owner));
            return self;
        }
    }

    public void addFlag(int flag) { Host.Flags |= flag; }
    public void removeFlag(int flag) { Host.Flags &= ~flag; }
}

/// <summary>
/// The state of a node of the 3D DWF navigation tree.
/// </summary>
internal sealed class HostDwfNavTreeNode
{
    public bool IsBlock;
    public bool IsGroup;
}

/// <summary>
/// The layer's native view of a navigation tree node (a Zc3dDwfNavTreeNode).
/// </summary>
public unsafe struct ZcMg3dDwfNavigationTreeNode
{
    private IntPtr m_state;

    private HostDwfNavTreeNode Host { get { return (HostDwfNavTreeNode)NativeHeap.State(m_state); } }

    public void set_isBlock(bool value) { Host.IsBlock = value; }
    public void set_isGroup(bool value) { Host.IsGroup = value; }
}
