// Stand-in for the host's Geometry library: a point in 3D space.
using System;
using System.Globalization;

namespace EvnoTec.ZaldeLix.Geometry
{
    public struct Point3d : IFormattable
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Point3d Origin
        {
            get { return new Point3d(0.0, 0.0, 0.0); }
        }

        public double DistanceTo(Point3d point)
        {
            return (point - this).Length;
        }

        public bool IsEqualTo(Point3d point)
        {
            return IsEqualTo(point, Tolerance.Global);
        }

        public bool IsEqualTo(Point3d point, Tolerance tolerance)
        {
            return DistanceTo(point) <= tolerance.EqualPoint;
        }

        public Point3d TransformBy(Matrix3d transform)
        {
            return transform * this;
        }

        public static Vector3d operator -(Point3d a, Point3d b)
        {
            return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Point3d operator +(Point3d a, Vector3d b)
        {
            return new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static bool operator ==(Point3d a, Point3d b)
        {
            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }

        public static bool operator !=(Point3d a, Point3d b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Point3d && this == (Point3d)obj;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        }

        public override string ToString()
        {
            return ToString(null, CultureInfo.InvariantCulture);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return "(" + X.ToString(format, provider) + "," + Y.ToString(format, provider) + "," + Z.ToString(format, provider) + ")";
        }

        public static Point3d operator *(Point3d point, double factor)
        {
            return new Point3d(point.X * factor, point.Y * factor, point.Z * factor);
        }

        public static Point3d operator *(double factor, Point3d point)
        {
            return point * factor;
        }
    }
}
