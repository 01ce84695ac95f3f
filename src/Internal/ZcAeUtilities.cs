/*
 * Nests an enum grading constraint state from Unconstrained 0 through PartiallyConstrained 1 and
 * FullyConstrained 2 to OverConstrained 3.
 */
using System.Windows;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Colors;

namespace EvnoTec.ZaldeLix.Internal
{
  public sealed class ZcAeUtilities
  {
    public enum ConstraintType { Unconstrained = 0, PartiallyConstrained, FullyConstrained, OverConstrained };
  }
}
