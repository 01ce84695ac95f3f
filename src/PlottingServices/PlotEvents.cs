using System.Runtime.CompilerServices;
using System.Security.Permissions;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.PlottingServices;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    /// <summary>
    /// The delegate used to dispatch the BeginPlot event.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void BeginPlotEventHandler(object sender, BeginPlotEventArgs e);

    /// <summary>
    /// The delegate used to dispatch the BeginDocument event.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void BeginDocumentEventHandler(object sender, BeginDocumentEventArgs e);

    /// <summary>
    /// The delegate used to dispatch the BeginPage event.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void BeginPageEventHandler(object sender, BeginPageEventArgs e);
}
