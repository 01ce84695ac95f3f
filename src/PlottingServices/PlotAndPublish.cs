/*
 * Declares enums for plot progress state, the sheet output format, and how the plotting of a sheet
 * was cancelled.
 */
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.PlottingServices
{
	public enum ProcessPlotState // in AcPpPlotManager.h
	{
		NotPlotting,
		ForegroundPlotting,
		BackgroundPlotting
	}

	public enum SheetType
	{
		MultiPdf = 6,
		SinglePdf = 5,
		MultiDwfx = 4,
		SingleDwfx = 3,
		SingleDwf = 0,
		MultiDwf = 1,
		OriginalDevice = 2
	}

	public enum SheetCancelStatus
	{
		Continue = 0,
		CanceledByCancelButton = 1,
		CanceledByCancelAllButton = 2,
		CanceledByCaller = 3,
		/// <summary>
		/// This member is the count of the four statuses above, not a status itself.
		/// </summary>
		CancelStatusCount = 4
	}
}
