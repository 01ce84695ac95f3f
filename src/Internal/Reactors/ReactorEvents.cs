using System;

namespace EvnoTec.ZaldeLix.Internal.Reactors
{
    /// <summary>
    /// Defines the delegate used to dispatch in-place text editor events.
    /// </summary>
    public delegate void IPEEventHandler(object sender, IPEEventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch ribbon loading events.
    /// </summary>
    public delegate void LoadRibbonEventHandler(object sender, CuiLoadEventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch OPM object filter events.
    /// </summary>
    public delegate void OPMObjectFilterEventHandler(object sender, OPMObjectFilterEventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch table sub-selection filter events.
    /// </summary>
    public delegate void TableSubSelectFilterEventHandler(object sender, TableSubSelectFilterEventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch UCS events.
    /// </summary>
    public delegate void UcsEventHandler(object sender, UcsEventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch events when a view change is complete.
    /// </summary>
    public delegate void ViewFinalChangeEventHandler(object sender, ViewChangeEventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch view resizing events.
    /// </summary>
    public delegate void ViewResizeEventHandler(object sender, ViewResizeEventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch visual style dictionary events.
    /// </summary>
    public delegate void VsESWDictionaryEventHandler(object sender);

    /// <summary>
    /// Defines the delegate used to dispatch visual style object events.
    /// </summary>
    public delegate void VsESWObjectEventHandler(object sender);

    /// <summary>
    /// Defines the delegate used to dispatch workspace restore events.
    /// </summary>
    public delegate void WorkspaceRestoreEventHandler(object sender, WorkspaceEventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch workspace ribbon save events.
    /// </summary>
    public delegate void WorkspaceRibbonSaveEventHandler(object sender, WorkspaceEventArgs e);

    /// <summary>
    /// Defines the delegate used to dispatch events when workspace settings were saved.
    /// </summary>
    public delegate void WorkspaceSettingsSavedEventHandler(object sender, EventArgs e);
}
