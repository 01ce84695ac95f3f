/*
 * Wraps a native plot-progress object but frees none of its memory.
 */
using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPlPlotProgress")]
    public class PlotProgress : EvnoTec.ZaldeLix.Runtime.DisposableWrapper
    {
	    internal unsafe ZcPlPlotProgress* GetImpObj() { return (ZcPlPlotProgress*)UnmanagedObject.ToPointer(); }
        internal PlotProgress(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }
	    /// <summary>
	    /// Frees nothing, so releasing this wrapper leaves the native progress object alive,
	    /// whatever autoDelete was.
	    /// </summary>
	    protected override void DeleteUnmanagedObject() { }
    }
}
