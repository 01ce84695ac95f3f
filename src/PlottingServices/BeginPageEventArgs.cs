/*
 * Immutable event-argument carriers for a plot run. The begin-page one bundles the page's info,
 * the whole plot's info and a last-page flag. The end-page, end-document and end-plot ones each
 * carry only a cancel status. Every value is fixed by the public constructor and exposed through a
 * getter with no setter. Each private parameterless constructor keeps callers from building an
 * instance without those values.
 */
namespace EvnoTec.ZaldeLix.PlottingServices {
using System;
using System.Runtime.CompilerServices;

public class BeginPageEventArgs: EventArgs {

  PlotInfo m_PIPlotInfo;

  PlotPageInfo m_PPIPlotPageInfo;

  bool m_BLastPage;

  private BeginPageEventArgs() {
  }

  /// <summary>
  /// The parameter order puts page info before plot info, the reverse of the field order, so
  /// callers must not swap them.
  /// </summary>
  public BeginPageEventArgs(PlotPageInfo plotPageInfo, PlotInfo plotInfo, bool lastPage) {
    m_PIPlotInfo = plotInfo;
    m_PPIPlotPageInfo = plotPageInfo;
    m_BLastPage = lastPage;
  }

  public PlotInfo PlotInfo {
    get {
      return m_PIPlotInfo;
    }
  }

  public PlotPageInfo PlotPageInfo {
    get {
      return m_PPIPlotPageInfo;
    }
  }

  public bool LastPage {
    get {
      return m_BLastPage;
    }
  }

}

public class EndPageEventArgs: EventArgs {
  
  SheetCancelStatus m_SCSstatus;

  private EndPageEventArgs() {
  }
 
  public EndPageEventArgs(SheetCancelStatus status) {
    m_SCSstatus = status;
  }

  public SheetCancelStatus Status {
    get {
      return m_SCSstatus;
    }
  }

}

public class EndDocumentEventArgs: EventArgs {
  
  PlotCancelStatus m_PCSstatus;

  private EndDocumentEventArgs() {
  }
  
  public EndDocumentEventArgs(PlotCancelStatus status) {
    m_PCSstatus = status;
  }

  public PlotCancelStatus Status {
    get {
      return m_PCSstatus;
    }
  }

}

public class EndPlotEventArgs: EventArgs {
  
  PlotCancelStatus m_PCSstatus;

  private EndPlotEventArgs() {
  }
 
  public EndPlotEventArgs(PlotCancelStatus status) {
    m_PCSstatus = status;
  }

  public PlotCancelStatus Status {
    get {
      return m_PCSstatus;
    }
  }

}

}
