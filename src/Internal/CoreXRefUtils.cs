/*
 * Declares an empty public class; it holds no members or state.
 */
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Internal
{
  public class CoreXRefUtils
  {
  }
}
