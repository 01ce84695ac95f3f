/*
 * Plot status codes, with negative values before or outside a plot and zero to positive values
 * from plot start through its outcome.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    /// <summary>
    /// Defines plot clients usage status flag.
    /// </summary>
    public enum AppPlotStatus
    {
        DwfFilePlotted = -3,
        PlottingMessage = -2,
        /// <summary>
        /// default(AppPlotStatus) is PlotStart (0), not NoPlotYet, so an unset field reads as
        /// started.
        /// </summary>
        NoPlotYet = -1,
        PlotStart = 0,
        ViewPlotLog = 1,
        PlotSuccessful = 2,
        PlotHadErrors = 3,
        PlotHadSystemError = 4
    }
}
