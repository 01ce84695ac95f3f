using System.Windows;

using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;

using System.Xml.Serialization;
using System.Windows.Interop;
using System.Security.Permissions;
using System.Reflection;

using System.Windows.Controls.Primitives;


namespace EvnoTec.ZaldeLix.Internal
{
  /// <summary>
  /// This class contains global variables needed for Web Mobile
  /// </summary>
  public class WebMobGlobals
  {
    // Shared between WebMobile and ZcCui
    public static Assembly _zcwindows;

    /// <summary>
    /// Every construction resets the shared assembly reference to null, so creating an instance
    /// clears whatever another component stored there.
    /// </summary>
    public WebMobGlobals()
    {
      _zcwindows = null;
    }
  }
}
