/*
 * Declares an empty public class with no members, fields or behavior.
 */
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Internal
{
  public class CoreUtils
  {
  }
}
