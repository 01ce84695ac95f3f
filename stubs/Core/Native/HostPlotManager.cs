// Stand-in for the host CAD's plot manager: whether a plot is running, the plot reactors registered
// with it, and the notifications a plot job sends them, step by step.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.PlottingServices;

internal sealed unsafe class HostPlotManager
{
    private static HostPlotManager s_instance;
    private readonly List<HostPlotReactor> m_reactors = new List<HostPlotReactor>();

    private HostPlotManager()
    {
        Native = (ZcPlPlotReactorMgr*)NativeHeap.Alloc(this, (ulong)sizeof(ZcPlPlotReactorMgr));
    }

    public static HostPlotManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new HostPlotManager();
            }
            return s_instance;
        }
    }

    public ZcPlPlotReactorMgr* Native { get; private set; }

    /// <summary>
    /// 0 while no plot runs, 1 for a plot in the foreground, 2 for one in the background (the
    /// values of the managed ProcessPlotState).
    /// </summary>
    public int ProcessPlotState { get; private set; }

    public void AddReactor(HostPlotReactor reactor)
    {
        if (!m_reactors.Contains(reactor))
        {
            m_reactors.Add(reactor);
        }
    }

    public void RemoveReactor(HostPlotReactor reactor)
    {
        m_reactors.Remove(reactor);
    }

    private void Notify(Action<HostPlotReactor> notification)
    {
        foreach (HostPlotReactor reactor in m_reactors.ToArray())
        {
            notification(reactor);
        }
    }

    public void OnBeginPlot(ZcPlPlotProgress* progress, PlotType type)
    {
        ProcessPlotState = type == PlotType.BackgroundPlot ? 2 : 1;
        Notify(r => r.BeginPlot(progress, type));
    }

    public void OnBeginDocument(ZcPlPlotInfo* plotInfo, string documentName, int copies, bool plotToFile, string fileName)
    {
        Notify(r => r.BeginDocument(plotInfo, documentName, copies, plotToFile, fileName));
    }

    public void OnBeginPage(ZcPlPlotPageInfo* pageInfo, ZcPlPlotInfo* plotInfo, bool lastPage)
    {
        Notify(r => r.BeginPage(pageInfo, plotInfo, lastPage));
    }

    public void OnEndPage(ZcPlPlotProgress.SheetCancelStatus status)
    {
        Notify(r => r.EndPage(status));
    }

    public void OnEndDocument(ZcPlPlotProgress.PlotCancelStatus status)
    {
        Notify(r => r.EndDocument(status));
    }

    public void OnEndPlot(ZcPlPlotProgress.PlotCancelStatus status)
    {
        Notify(r => r.EndPlot(status));
        ProcessPlotState = 0;
    }

    public void OnPlotCancelled()
    {
        Notify(r => r.PlotCancelled());
    }

    public void OnPageCancelled()
    {
        Notify(r => r.PageCancelled());
    }
}
