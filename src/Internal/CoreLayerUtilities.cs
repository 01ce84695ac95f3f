/*
 * Declares an empty public class that has no members or state.
 */
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Internal
{
  public class CoreLayerUtilities
  {
  }
}
