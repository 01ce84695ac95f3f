// Stand-in for the host's Geometry library: scale factors along the two axes of the plane.
using System.Globalization;

namespace EvnoTec.ZaldeLix.Geometry
{
    public struct Scale2d
    {
        public Scale2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0},{1})", X, Y);
        }
    }
}
