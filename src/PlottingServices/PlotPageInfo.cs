/*
 * Reads per-page statistics from a native page-info object: counts of entities, raster images, OLE
 * objects and gradients, plus a shaded-viewport type. Each property calls native code on every
 * access and caches nothing.
 */
using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPlPlotPageInfo")]
    public sealed class PlotPageInfo : EvnoTec.ZaldeLix.Runtime.RXObject
    {
        internal unsafe ZcPlPlotPageInfo* GetImpObj()
        { return (ZcPlPlotPageInfo*)UnmanagedObject.ToPointer(); }
        internal PlotPageInfo(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }

        public unsafe int EntityCount { get { return NativeMethods.zcplPlotPageInfo_EntityCount(GetImpObj()); } }
        public unsafe int RasterCount { get { return NativeMethods.zcplPlotPageInfo_RasterCount(GetImpObj()); } }
        public unsafe int OleObjectCount { get { return NativeMethods.zcplPlotPageInfo_OleObjectCount(GetImpObj()); } }
        public unsafe int GradientCount { get { return NativeMethods.zcplPlotPageInfo_GradientCount(GetImpObj()); } }
        /// <summary>
        /// Returned as the raw native integer, with no enum mapping.
        /// </summary>
        public unsafe int ShadedViewportType { get { return NativeMethods.zcplPlotPageInfo_ShadedViewportType(GetImpObj()); } }
    }
}
