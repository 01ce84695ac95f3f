// Stand-ins for the host CAD's functions that the plotting services call: the C runtime's operator
// new and delete, and the plot reactor manager.
using System;

internal static unsafe partial class Module1
{
    internal static void* @new(ulong size)
    {
        return NativeMethods.@new(size);
    }

    internal static void delete(void* p, ulong size)
    {
        NativeMethods.delete(p, size);
    }

    internal static ZcPlPlotReactorMgr* zcplPlotReactorMgrPtr()
    {
        return HostPlotManager.Instance.Native;
    }
}
