/*
 * Turns the host's native plot notifications into .NET events. Every event is backed by a static
 * delegate, so all PlotReactorManager instances share one set of handlers, and the raise_ methods
 * call those handlers with the manager as sender. A single native reactor is created and
 * registered with the host's reactor manager when the first handler is added. It is removed and
 * freed once no handler remains, and IncrementHandlerCount and DecrementHandlerCount keep that
 * lifetime in step with the handler lists.
 */
using System;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    public sealed partial class PlotReactorManager
    {
        /// <summary>
        /// Add counts before attaching, so if creating the native reactor throws, the handler is
        /// never attached. Remove detaches first so that the recount sees the list without the
        /// handler.
        /// </summary>
        public event BeginPlotEventHandler BeginPlot { add { IncrementHandlerCount(); m_beginPlot += value; } remove { m_beginPlot -= value; DecrementHandlerCount(); } }
        /// <summary>
        /// The sender argument is ignored; handlers always receive this manager as sender.
        /// </summary>
        public void raise_BeginPlot(object sender, BeginPlotEventArgs arguments) { if (m_beginPlot != null) m_beginPlot(this, arguments); }
        public event BeginDocumentEventHandler BeginDocument { add { IncrementHandlerCount(); m_beginDocument += value; } remove { m_beginDocument -= value; DecrementHandlerCount(); } }
        public void raise_BeginDocument(object sender, BeginDocumentEventArgs arguments) { if (m_beginDocument != null) m_beginDocument(this, arguments); }
        public event BeginPageEventHandler BeginPage { add { IncrementHandlerCount(); m_beginPage += value; } remove { m_beginPage -= value; DecrementHandlerCount(); } }
        public void raise_BeginPage(object sender, BeginPageEventArgs arguments) { if (m_beginPage != null) m_beginPage(this, arguments); }
        public event EndPlotEventHandler EndPlot { add { IncrementHandlerCount(); m_endPlot += value; } remove { m_endPlot -= value; DecrementHandlerCount(); } }
        public void raise_EndPlot(object sender, EndPlotEventArgs arguments) { if (m_endPlot != null) m_endPlot(this, arguments); }
        public event EndDocumentEventHandler EndDocument { add { IncrementHandlerCount(); m_endDocument += value; } remove { m_endDocument -= value; DecrementHandlerCount(); } }
        public void raise_EndDocument(object sender, EndDocumentEventArgs arguments) { if (m_endDocument != null) m_endDocument(this, arguments); }
        public event EndPageEventHandler EndPage { add { IncrementHandlerCount(); m_endPage += value; } remove { m_endPage -= value; DecrementHandlerCount(); } }
        public void raise_EndPage(object sender, EndPageEventArgs arguments) { if (m_endPage != null) m_endPage(this, arguments); }
        public event PlotCancelledEventHandler PlotCancelled { add { IncrementHandlerCount(); m_plotCancelled += value; } remove { m_plotCancelled -= value; DecrementHandlerCount(); } }
        public void raise_PlotCancelled(object sender, System.EventArgs arguments) { if (m_plotCancelled != null) m_plotCancelled(this, arguments); }
        public event PageCancelledEventHandler PageCancelled { add { IncrementHandlerCount(); m_pageCancelled += value; } remove { m_pageCancelled -= value; DecrementHandlerCount(); } }
        public void raise_PageCancelled(object sender, System.EventArgs arguments) { if (m_pageCancelled != null) m_pageCancelled(this, arguments); }

        static BeginPlotEventHandler m_beginPlot = null;
        static BeginDocumentEventHandler m_beginDocument = null;
        static BeginPageEventHandler m_beginPage = null;
        static EndPageEventHandler m_endPage = null;
        static EndDocumentEventHandler m_endDocument = null;
        static EndPlotEventHandler m_endPlot = null;
        static PlotCancelledEventHandler m_plotCancelled = null;
        static PageCancelledEventHandler m_pageCancelled = null;

        /// <summary>
        /// Each add raises this by one, even for null or a combined delegate; DecrementHandlerCount
        /// recomputes it from the invocation lists.
        /// </summary>
        static int m_nHandlers = 0;

        /// <summary>
        /// The native reactor that forwards the host's plot notifications to the raise_ methods.
        /// It exists, registered with the host, while at least one handler is attached.
        /// </summary>
        static unsafe UnmanagedPlotReactor* m_pPlotReactor = null;

        /// <summary>
        /// For the first handler, creates the native reactor and registers it with the host's plot
        /// reactor manager.
        /// </summary>
        static unsafe void IncrementHandlerCount()
        {
            // Only the first add after a teardown builds a reactor; later adds only count.
            if (m_pPlotReactor == null)
            {
                UnmanagedPlotReactor* ptr = (UnmanagedPlotReactor*)Module1.@new((ulong)sizeof(UnmanagedPlotReactor));
                try
                {
                    // If Initialize throws, the raw allocation is freed and the exception
                    // rethrown. The pointer stays null, so the next add tries again, and nothing
                    // is registered.
                    m_pPlotReactor = ptr->Initialize();
                }
                catch
                {
                    Module1.delete((void*)ptr, (ulong)sizeof(UnmanagedPlotReactor));
                    throw;
                }
                Module1.zcplPlotReactorMgrPtr()->addReactor((ZcPlPlotReactor*)m_pPlotReactor);
            }
            m_nHandlers++;
        }

        /// <summary>
        /// The count is taken again from the handler lists, because remove also runs for a handler
        /// that was never added. When no handler is left, the native reactor is unregistered and
        /// destroyed.
        /// </summary>
        static unsafe void DecrementHandlerCount()
        {
            m_nHandlers = 0;
            // Example: two handlers on BeginPlot and one on EndPage give 3. Removing a handler
            // that was never added still leaves 3 and keeps the reactor.
            foreach (Delegate handlers in new Delegate[] { m_beginPlot, m_beginDocument, m_beginPage, m_endPage, m_endDocument, m_endPlot, m_plotCancelled, m_pageCancelled })
            {
                if (handlers != null)
                {
                    // A combined delegate counts once per method, so one added delegate built from
                    // two methods contributes 2.
                    m_nHandlers += handlers.GetInvocationList().Length;
                }
            }
            // The reactor is unregistered before its memory is freed, and the pointer is reset so
            // that a later add creates a new one.
            if (m_nHandlers == 0 && m_pPlotReactor != null)
            {
                Module1.zcplPlotReactorMgrPtr()->removeReactor((ZcPlPlotReactor*)m_pPlotReactor);
                Module1.efr(m_pPlotReactor);
                Module1.delete((void*)m_pPlotReactor, (ulong)sizeof(UnmanagedPlotReactor));
                m_pPlotReactor = null;
            }
        }
    }

    /// <summary>
    /// Carries the progress object and plot type for BeginPlot; both are fixed at construction.
    /// </summary>
    public class BeginPlotEventArgs : System.EventArgs
    {
        PlotProgress m_PPProgress;
        PlotType m_PTplotType;

        /// <summary>
        /// The private parameterless constructor leaves only the filled-in constructor public.
        /// </summary>
        private BeginPlotEventArgs() { }
        public BeginPlotEventArgs(PlotProgress progress, PlotType plotType) { m_PPProgress = progress; m_PTplotType = plotType; }
        public PlotProgress PlotProgress { get { return m_PPProgress; } }
        public PlotType PlotType { get { return m_PTplotType; } }
    } //BeginPlotEventArgs

    /// <summary>
    /// Carries the plot info, document name, copy count, plot-to-file flag and file name for
    /// BeginDocument, all read-only after construction.
    /// </summary>
    public class BeginDocumentEventArgs : System.EventArgs
    {
	    PlotInfo m_PIPlotInfo;
	    string m_SDocName;
	    int m_ICopies;
	    bool m_BPlotToFile;
	    string m_SFileName;

	    private BeginDocumentEventArgs() { }//BeginDocumentEventArgs() 
	    
        public BeginDocumentEventArgs(PlotInfo plotInfo, string documentName, int copies, bool plotToFile, string fileName)
	    { 
		    m_PIPlotInfo = plotInfo;  
		    m_SDocName = documentName;  
        	m_ICopies = copies;  
        	m_BPlotToFile = plotToFile;  
        	m_SFileName = fileName;  
	    }//BeginDocumentEventArgs()
        public PlotInfo PlotInfo { get { return m_PIPlotInfo; } }
        public string DocumentName { get { return m_SDocName; } }
        public int Copies { get { return m_ICopies; } }
        public bool PlotToFile { get { return m_BPlotToFile; } }
        public string FileName { get { return m_SFileName; } }
    } //BeginDocumentEventArgs
}
