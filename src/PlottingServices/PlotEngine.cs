using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    /// <summary>
    /// Thin wrapper over the native plot engine.
    /// </summary>
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPlPlotEngine")]
    public class PlotEngine : EvnoTec.ZaldeLix.Runtime.DisposableWrapper
    {
        internal unsafe ZcPlPlotEngine* GetImpObj()
        { return (ZcPlPlotEngine*)UnmanagedObject.ToPointer(); }
        internal PlotEngine(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        { }

        public static unsafe PlotEngine CopyFromUnmanagedObject(IntPtr unmanagedPointer)
        {
            ZcPlPlotEngine* impObj = null;
	        ZcPlPlotEngine* otherImpObj = null;

	        // Allocates an 8-byte native block and copies the source's 8 bytes into it. The returned
	        // wrapper is created with autoDelete true.
	        impObj = (ZcPlPlotEngine*)NativeMethods.New(8);
	        if (impObj != null)
	        {
		        otherImpObj = (ZcPlPlotEngine*)unmanagedPointer.ToPointer();
		        *(long*)impObj = *(long*)otherImpObj;
	        }
	        IntPtr zobj = new IntPtr(impObj);
	        return new PlotEngine(zobj, true);
        }
        public void Destroy()
        { if (this != null) { ((System.IDisposable)this).Dispose(); } }
        /// <summary>
        /// Frees the 8-byte native block, the size CopyFromUnmanagedObject allocates.
        /// </summary>
        protected override unsafe void DeleteUnmanagedObject()
        { NativeMethods.Delete(GetImpObj(), 8); }
    }//PlotEngine
}
