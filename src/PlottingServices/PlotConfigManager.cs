/*
 * A type with no members; its private constructor blocks creating any instance.
 */
namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPlPlotConfigManager")]
    public sealed class PlotConfigManager
    {
        private PlotConfigManager()
        { }
    }
}
