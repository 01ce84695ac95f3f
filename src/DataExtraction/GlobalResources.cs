/*
 * Looks up resource objects by name under the invariant culture through one shared
 * ResourceManager.
 */
using System.Resources;
using System.Globalization;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DataExtraction
{
  internal class GlobalResources
  {
    static ResourceManager mResourceManager;
    public static object GetObject(string name)
    {
      // Without a manager, every lookup yields null.
      if (null != mResourceManager)
        return mResourceManager.GetObject(name, CultureInfo.InvariantCulture);
      else
        return null;
    }
  }
}
