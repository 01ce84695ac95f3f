/*
 * Two enums with the same member names and values 0 to 3, so casting one to the other keeps the
 * member name.
 */
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal.DatabaseServices
{
    public enum UnitsType
    {
        NoUnits = 0,
        Angular = 1,
        Distance = 2,
        Area = 3
    }
    public enum TagUnitsType
    {
        NoUnits = 0,
        Angular = 1,
        Distance = 2,
        Area = 3
    }
}
