using System;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The part of RibbonUpdataEngine that the application services call, kept in its own file so
    /// that it builds before the rest of the ribbon's data layer.
    /// </summary>
    public sealed partial class RibbonUpdataEngine
    {
        /// <summary>
        /// Exceptions caught in the ribbon's and the documents' handlers go to the unhandled
        /// exception filter, which reports them without ending the command loop.
        /// </summary>
        public static void NetExceptionProcess(Exception ex)
        {
            EvnoTec.ZaldeLix.Runtime.UnhandledExceptionFilter.CerOrShowExceptionDialog(ex);
        }
    }
}
