// Stand-ins for the functions that the publishing services call: the constructors and flag setters
// of the layer's native publish reactors, and the host's publish reactor manager.
using System;
using EvnoTec.ZaldeLix.Internal.PlottingServices;
using EvnoTec.ZaldeLix.Publishing;

internal unsafe partial class Module1
{
    /// <summary>
    /// Constructs the DWF metadata reactor in place for the publisher and registers it with the
    /// host's metadata manager.
    /// </summary>
    internal static MgDwfMetadataManagerReactor* eio(MgDwfMetadataManagerReactor* reactor, Publisher owner)
    {
        reactor = reactor->Initialize(owner);
        HostPublisher.Instance.AddMetadataReactor((HostDwfMetadataReactor)NativeHeap.State(*(IntPtr*)reactor));
        return reactor;
    }

    internal static void eir(MgDwfMetadataManagerReactor* reactor, int flag)
    {
        reactor->addFlag(flag);
    }

    /// <summary>
    /// Constructs the publish reactor in place for the publisher; it is registered with the host's
    /// publish reactor manager through a deferred connection, when the publish module loads.
    /// </summary>
    internal static MgPublishReactor* eit(MgPublishReactor* reactor, Publisher owner)
    {
        reactor = reactor->Initialize(owner);
        // The reactor joins the publish engine's manager once the engine's module is loaded.
        EvnoTec.ZaldeLix.Runtime.DeferredEventManager.EventsManager.AddConnection(new PublishEventConnection(reactor));
        return reactor;
    }

    internal static void eiw(MgPublishReactor* reactor, int flag)
    {
        reactor->addFlag(flag);
    }

    /// <summary>
    /// Constructs the publish-UI reactor in place for the publisher and registers it with the host.
    /// </summary>
    internal static MgPublishUIReactor* eiy(MgPublishUIReactor* reactor, Publisher owner)
    {
        reactor = reactor->Initialize(owner);
        HostPublisher.Instance.AddUIReactor((HostPublishUIReactor)NativeHeap.State(*(IntPtr*)reactor));
        return reactor;
    }

    internal static void ejb(MgPublishUIReactor* reactor, int flag)
    {
        reactor->addFlag(flag);
    }

    internal static ZcPublishReactorMgr* zcplPublishReactorMgrPtr()
    {
        return HostPublisher.Instance.Native;
    }

    /// <summary>
    /// Publishes the job of the DSD file, reporting on the progress dialog when one is given;
    /// returns the host's status (0 when the job is done).
    /// </summary>
    internal static int zcplPublishDsd(char* dsdFile, ZcPlPlotProgressDialog* progress)
    {
        return HostPublisher.Instance.PublishDsd(dsdFile == null ? null : new string(dsdFile), (ZcPlPlotProgress*)progress);
    }

    /// <summary>
    /// Publishes the layouts selected in the active drawing's window.
    /// </summary>
    internal static int zcplPublishSelectedLayouts(bool bOverride)
    {
        return HostPublisher.Instance.PublishSelectedLayouts(bOverride);
    }

    /// <summary>
    /// Shows the host's DWF options dialog over the job description, which it edits in place.
    /// </summary>
    internal static void zcplShowDwfOptionsDialog(ZcPlDSDData* dsdData, ZcPlPlotConfig* plotConfig, char* title)
    {
        HostPublisher.Instance.ShowDwfOptionsDialog(dsdData->Host, title == null ? "" : new string(title));
    }

    /// <summary>
    /// Shows the host's publish dialog over the job description, offering the named page setups.
    /// </summary>
    internal static void zcplShowPublishDialog(ZcPlDSDData* dsdData, ZcPlPlotConfig* plotConfig, string[] pageSetupNames, string[] pageSetupPaths, char* optionsDialogTitle, char* optionsButtonText)
    {
        HostPublisher.Instance.ShowPublishDialog(dsdData->Host, pageSetupNames, pageSetupPaths, optionsDialogTitle == null ? "" : new string(optionsDialogTitle), optionsButtonText == null ? null : new string(optionsButtonText));
    }
}
