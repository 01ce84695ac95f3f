namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// Quality used when plotting to a cloud printer.
    /// </summary>
    public enum HPPrinterPlotQuality
    {
        /// <summary>
        /// Normal is 0, so a default-initialised quality is Normal, not Fast or Best.
        /// </summary>
        Normal = 0,
        Fast = 1,
        Best = 2
    }

    /// <summary>
    /// Service that lists cloud printers and sends documents to them.
    /// </summary>
    public interface ICloudPrintingService
    {
        HPPrinter[] ListHPPrinters();
        HPPrinterPlotResult PlotHPPrinter(string pdfFilePath, HPPrinter printer, HPPrinterPlotOption option);
        bool ShowHPUserLoginDialog();
    }
}
