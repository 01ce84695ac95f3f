/*
 * Declares a sealed class with no members beyond its implicit constructor.
 */
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Internal
{
    public sealed class NamedViewUtilities
    {
    }
}
