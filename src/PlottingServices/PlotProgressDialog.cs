/*
 * A progress wrapper typed as a progress dialog, with Destroy as a way to dispose it.
 */
using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPlPlotProgressDialog")]
    public sealed class PlotProgressDialog : EvnoTec.ZaldeLix.PlottingServices.PlotProgress
    {
        /// <summary>
        /// Hides the base GetImpObj and returns the same pointer typed as the dialog struct.
        /// </summary>
        internal unsafe ZcPlPlotProgressDialog* GetImpObj()
        { return (ZcPlPlotProgressDialog*)UnmanagedObject.ToPointer(); }
        internal PlotProgressDialog(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }
        /// <summary>
        /// Disposing runs the delete inherited from PlotProgress, which frees no native memory.
        /// </summary>
        public void Destroy()
        { if (this != null) { ((System.IDisposable)this).Dispose(); } }
    }//PlotProgressDialog
}
