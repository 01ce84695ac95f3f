using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
	/// <summary>
	/// MatchingPolicy enumerates the state of the Page Setup Manager.
	/// All of the state is stored in the layout and, for save-to-file print style
	/// and the type of DWF to create, sysvars.
	/// </summary>
	public enum MatchingPolicy
	{
		/// <summary>
		/// All of the page setup settings are stored in the layout.
		/// The MergeFlags are all false, this policy is used only to manipulate the print style
		/// and type of DWF file to export.
		/// </summary>
		/// <remarks>The print style and DWF file type are stored in sysvars.</remarks>
		MatchDisabled = 1,

		/// <summary>
		/// The page setup settings are obtained from the dwg file or template in
		/// which the layout was defined.  The file or template is stored in the drawing.
		/// </summary>
		/// <remarks>
		/// If the merge flags are false and print enable is false, this policy is equivalent
		/// to MatchDisabled.  It is used to manipulate the print style and type of DWF file to export.
		/// </remarks>
		MatchEnabled = 2,

		/// <summary>
		/// The page setup settings are overridden from a dwg file or template other than the one in
		/// which the layout was defined.  All of the page setup settings, the overriding file or
		/// template, and the MergeFlags are stored as “fieldmods” in the layout.
		/// </summary>
		MatchEnabledCustom = 3,

		/// <summary>
		/// The page setup settings are stored in the print manager HKEY_CURRENT_USER (only) as
		/// “fieldmods”.  When print display settings are enabled, if a layout is being viewed, its
		/// page setup will temporarily (for the view session) be customized.  If a viewport is being
		/// viewed, the model space page setup will be customized.
		/// </summary>
		MatchEnabledTemporaryCustom = 4
	}

	/// <summary>
	/// CancelStatusCount is the number of real states (0 to 2), not a status. Keep it last and one
	/// above the highest status when adding members.
	/// </summary>
	public enum PlotCancelStatus
	{
		Continue = 0,
		CanceledByCaller = 1,
		CanceledByCancelAllButton = 2,
		CancelStatusCount = 3
	}

	/// <summary>
	/// Each member is one bit, so settings combine with OR. For example, PlotPaperSize |
	/// PlotRotation = 4 | 512 = 516. NoChanges (0) means no bit is set. The next free bit is
	/// 8388608 (1 &lt;&lt; 23).
	/// </summary>
	[Flags]
	public enum MergeStatus
	{
		NoChanges = 0,
		PlotConfigurationName = 1,
		PlotPaperMargins = 2,
		PlotPaperSize = 4,
		CanonicalMediaName = 8,
		PlotOrigin = 16,
		PlotPaperUnits = 32,
		PlotViewportBorders = 64,
		PlotPlotStyles = 128,
		ShowPlotStyles = 256,
		PlotRotation = 512,
		PlotCentered = 1024,
		PlotHidden = 2048,
		ShadePlot = 4096,
		ShadePlotResLevel = 8192,
		ShadePlotCustomDpi = 16384,
		PlotType = 32768,
		PlotWindowArea = 65536,
		PlotViewName = 131072,
		Scale = 262144,
		CurrentStyleSheet = 524288,
		ScaleLineWeights = 1048576,
		PrintLineWeights = 2097152,
		DrawViewportsFirst = 4194304,
	}

	public enum PlotType
	{
		Plot = 0,
		Preview = 1,
		BackgroundPackaging = 2,
		BackgroundPlot = 3
	}

	/// <summary>
	/// Values run without gaps from 0, so each message can index an array of MessageCount (10)
	/// entries.
	/// </summary>
	public enum PlotMessageIndex
	{
		DialogTitle = 0,
		SheetName = 1,
		SheetNameToolTip = 2,
		Status = 3,
		SheetProgressCaption = 4,
		SheetSetProgressCaption = 5,
		MessageCanceling = 6,
		MessageCancelingCurrent = 7,
		CancelSheetButtonMessage = 8,
		CancelJobButtonMessage = 9,
		MessageCount = 10 // This must be last as its used as counter
	}

	/// <summary>
	/// Members are listed out of numeric order. The default value 0 is SystemPrinter, not
	/// Uninitialized, so an unset field reads as a system printer.
	/// </summary>
	public enum DeviceType
	{
		Uninitialized = -1,
		OneOffConfig = 2,
		PC3File = 1,
		SystemPrinter = 0
	}

	/// <summary>
	/// Possible is 0, so test success with == Possible. HasFlag(Possible) is true for every value.
	/// Any set bit is a reason the size cannot be used as is.
	/// </summary>
	[Flags]
	public enum CustomSizeResults
	{
		Possible							= 0,
		MustCreatePC3						= (1<<0),
		RotationRequired					= (1<<1), // custom size, got to use landscape and change width <--> height, 
													//but the PC3 doesn't have clip nor printer margins.
													//Printable area = Custom size - 2x Print Margins(NOT 2x Clip)
		PC3DirReadOnly						= (1<<2),
		PmpDirReadOnly						= (1<<3),
		PmpDirMissing						= (1<<4),
		UnknownErrPmpDir					= (1<<5),
		PC3FileReadOnly						= (1<<6),
		SizeTooBig							= (1<<7),
		Exception							= (1<<8),
		UnknownErrPC3File					= (1<<9),
		UnknownErrPmpFile					= (1<<10),
		PmpFileReadOnly						= (1<<11),
		WidthAndHeightMustBePositive		= (1<<12),
		DeviceLoadFailed					= (1<<13)
	}

	public enum StdConfiguration
	{
		NoneDevice = 0,
		DefaultWindowsSysPrinter = 1,
		Dwf6ePlot = 2,
		DwfEplotOptForPlotting = 3,
		DwfEplotOptForViewing = 4,
		PublishToWebDwf = 5,
		PublishToWebJpg = 6,
		PublishToWebPng = 7

	}

	public delegate void EndPageEventHandler(object sender, EndPageEventArgs e);

	public delegate void PageCancelledEventHandler(object sender, EventArgs e);

	public delegate void EndPlotEventHandler(object sender, EndPlotEventArgs e);

	public delegate void PlotCancelledEventHandler(object sender, EventArgs e);

	public delegate void EndDocumentEventHandler(object sender, EndDocumentEventArgs e);

	public enum RefreshCode
	{
		//
		// 摘要:
		//     Refresh all plot configurations and system printers
		All = 0,
		//
		// 摘要:
		//     Refresh device configurations and system printers
		RefreshDevicesList = 1,
		//
		// 摘要:
		//     Refresh the custom paper size
		RefreshStyleList = 2
	}

	public enum PlotToFileCapability
	{
		//
		// 摘要:
		//     Plot to file will be disabled or ghosted in the UI
		NoPlotToFile = 0,
		//
		// 摘要:
		//     Plotting to file will be enabled but NOT forced
		PlotToFileAllowed = 1,
		//
		// 摘要:
		//     Plot to file will be enabled AND forced
		MustPlotToFile = 2
	}

	/// <summary>
	/// There is no member for 0, so default(PreviewEngineFlags) has no name. Test single bits with
	/// &amp; or HasFlag.
	/// </summary>
	[Flags]
	public enum PreviewEngineFlags
	{
		Plot = 1,
		NextSheet = 2,
		PreviousSheet = 4
	}

	/// <summary>
	/// Values are implicit (Normal 0 to Previous 4), so reordering or inserting members changes the
	/// stored numbers.
	/// </summary>
	public enum PreviewEndPlotStatus
	{
		Normal,
		Plot,
		Cancel,
		Next,
		Previous
	}
}
