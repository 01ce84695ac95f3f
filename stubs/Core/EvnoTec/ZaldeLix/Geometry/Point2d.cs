// Stand-in for the host's Geometry library: a point in the plane.
using System;
using System.Globalization;

namespace EvnoTec.ZaldeLix.Geometry
{
    public struct Point2d : IFormattable
    {
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }

        public double GetDistanceTo(Point2d point)
        {
            double dx = point.X - X;
            double dy = point.Y - Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        public bool IsEqualTo(Point2d point, Tolerance tolerance)
        {
            return GetDistanceTo(point) <= tolerance.EqualPoint;
        }

        public override string ToString()
        {
            return ToString(null, CultureInfo.InvariantCulture);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return "(" + X.ToString(format, provider) + "," + Y.ToString(format, provider) + ")";
        }

        public static Point2d operator *(Point2d point, double factor)
        {
            return new Point2d(point.X * factor, point.Y * factor);
        }

        public static Point2d operator *(double factor, Point2d point)
        {
            return point * factor;
        }
    }
}
