/*
 * Wraps a native end-of-preview record and exposes its status; freeing the wrapped object releases
 * a 4-byte block.
 */
using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZCPL_PREVIEWENDPLOT")]
    public sealed class PreviewEndPlotInfo : EvnoTec.ZaldeLix.Runtime.DisposableWrapper
    {
        internal unsafe ZCPL_PREVIEWENDPLOT* GetImpObj()
        { return (ZCPL_PREVIEWENDPLOT*)UnmanagedObject.ToPointer(); }
        internal PreviewEndPlotInfo(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }

        /// <summary>
        /// The native iStatus value is cast unchecked, so unknown codes pass through as they are.
        /// </summary>
        public unsafe PreviewEndPlotStatus Status { get { return (PreviewEndPlotStatus)GetImpObj()->iStatus; } }
        protected sealed override unsafe void DeleteUnmanagedObject()
        { NativeMethods.Delete(GetImpObj(), 4); }
    }
}
