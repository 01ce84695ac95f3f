/*
 * Angle unit choices, with None at -1 below the numbered units 0 to 4.
 */
namespace EvnoTec.ZaldeLix.Internal.Calculator
{
    public enum AngleUnitsEnum
    {
        None = -1,
        Degree = 0,
        DegreeMinSec = 1,
        Grad = 2,
        Radian = 3,
        Surveyor = 4
    }
}
