/*
 * Wraps a native plot logger. Deleting the wrapped object frees a block the size of the native
 * logger struct.
 */
using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPlPlotLogger")]
    public class PlotLogger : EvnoTec.ZaldeLix.Runtime.DisposableWrapper
    {
        internal unsafe ZcPlPlotLogger* GetImpObj()
        { return (ZcPlPlotLogger*)UnmanagedObject.ToPointer(); }
        internal PlotLogger(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }
        protected override unsafe void DeleteUnmanagedObject()
        { NativeMethods.Delete(GetImpObj(), (ulong)sizeof(ZcPlPlotLogger)); }
    }
}
