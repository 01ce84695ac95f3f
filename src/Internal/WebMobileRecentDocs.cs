/*
 * Keeps one callback for opening a drawing in a static field, shared by every caller and null
 * until something assigns it.
 */
using System.Xml.Serialization;
using System.Windows.Interop;
using System.Security.Permissions;

using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows;
using EvnoTec.ZaldeLix.PlottingServices;






namespace EvnoTec.ZaldeLix.Internal
{
  public class WebMobileRecentDocs
  {
    #region Private member variables
    private static WebMobileRecentDocsCallback m_openCallback;
    #endregion

    #region Properties
    /// <summary>
    /// OpenCallback - for opening the drawing
    /// </summary>
    public static WebMobileRecentDocsCallback OpenCallback
    {
      get
      {
        return m_openCallback;
      }
      set
      {
        // Plain replacement: a later assignment discards the earlier callback, and assigning null
        // clears it.
        m_openCallback = value;
      }
    }
    #endregion
  }
}
