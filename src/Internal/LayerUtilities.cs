/*
 * Holds a nested Predefined enum inside a class with no other members.
 */
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
  public class LayerUtilities
  {
    public enum Predefined
    {
      /// <summary>
      /// None is the zero value, so default(Predefined) equals None.
      /// </summary>
      None,
      Unreconciled,
      VPOverrides,
      XrefOverrides,
    }
  }
}
