/*
 * Reads the host's current plot-processing state as a ProcessPlotState.
 */
namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPlPlotFactory")]
    public sealed class PlotFactory
    {
	    private PlotFactory()
        { }

		public static ProcessPlotState ProcessPlotState 
        {
            get
            {
		        // The cast is unchecked, so a native value with no matching member comes back
		        // unchanged.
		        ProcessPlotState tabID = (ProcessPlotState)(NativeMethods.zcplProcessPlotState());
                return tabID;
            }
        }
    }
}
