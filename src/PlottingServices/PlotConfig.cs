/*
 * Wraps a native plot configuration object and exposes only the typed pointer, which other code in
 * this assembly uses for native calls.
 */
using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPlPlotConfig")]
    public sealed class PlotConfig : EvnoTec.ZaldeLix.Runtime.RXObject
    {
        internal unsafe ZcPlPlotConfig* GetImpObj()
        { return (ZcPlPlotConfig*)UnmanagedObject.ToPointer(); }
        internal PlotConfig(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }
    }//PlotConfig
}
