// Stand-ins for the host CAD's functions that the plotting services call: the plot reactor manager.
using System;

internal unsafe partial class Module1
{
    internal static ZcPlPlotReactorMgr* zcplPlotReactorMgrPtr()
    {
        return HostPlotManager.Instance.Native;
    }
}
