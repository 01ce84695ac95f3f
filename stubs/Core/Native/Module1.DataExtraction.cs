// Stand-ins for the host CAD's functions that data extraction calls: the factor between two of
// the drawing database's insertion units.
using System;
using EvnoTec.ZaldeLix.DatabaseServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// The length of one unit of each UnitsValue in meters; 0 for Undefined.
    /// </summary>
    private static readonly double[] MetersPerUnit =
    {
        0.0, 0.0254, 0.3048, 1609.344, 0.001, 0.01, 1.0, 1000.0, 0.0254e-6, 0.0254e-3, 0.9144,
        1e-10, 1e-9, 1e-6, 0.1, 10.0, 100.0, 1e9, 1.495978707e11, 9.4607304725808e15, 3.0856775814913673e16
    };

    /// <summary>
    /// The factor that turns a length in the first units into the second; 1 when either is
    /// Undefined (or unknown), as a drawing without units is taken as it is.
    /// </summary>
    internal static double zcdbGetUnitsConversion(UnitsValue from, UnitsValue to)
    {
        int f = (int)from;
        int t = (int)to;
        if (f <= 0 || t <= 0 || f >= MetersPerUnit.Length || t >= MetersPerUnit.Length)
        {
            return 1.0;
        }
        return MetersPerUnit[f] / MetersPerUnit[t];
    }
}
