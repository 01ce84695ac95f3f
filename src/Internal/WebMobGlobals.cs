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
    /// The shared assembly reference starts out null, once; creating an instance leaves what
    /// another component stored there.
    /// </summary>
    static WebMobGlobals()
    {
      _zcwindows = null;
    }
  }
}
