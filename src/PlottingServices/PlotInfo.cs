using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    /// <summary>
    /// Thin wrapper over the native plot info: what a plot job plots (the layout and its settings)
    /// and on which device.
    /// </summary>
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPlPlotInfo")]
    public sealed class PlotInfo : EvnoTec.ZaldeLix.Runtime.RXObject
    {
        internal unsafe ZcPlPlotInfo* GetImpObj()
        { return (ZcPlPlotInfo*)UnmanagedObject.ToPointer(); }
        internal PlotInfo(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }
    }
}
