/*
 * Value kinds: vector, real and integer, with NoType for a value of none of these.
 */
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal.Calculator
{
    public enum ValueTypeEnum
    {
        VectorType = 0,
        RealType = 1,
        IntType = 2,
        NoType = 3
    }
}
