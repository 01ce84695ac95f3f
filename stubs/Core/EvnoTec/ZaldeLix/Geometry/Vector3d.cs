// Stand-in for the host's Geometry library: a vector in 3D space.
using System;
using System.Globalization;

namespace EvnoTec.ZaldeLix.Geometry
{
    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public double Length
        {
            get { return Math.Sqrt(X * X + Y * Y + Z * Z); }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
        }

        public bool IsEqualTo(Vector3d vector)
        {
            return IsEqualTo(vector, Tolerance.Global);
        }

        public bool IsEqualTo(Vector3d vector, Tolerance tolerance)
        {
            double dx = X - vector.X;
            double dy = Y - vector.Y;
            double dz = Z - vector.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz) <= tolerance.EqualVector;
        }

        public static Vector3d operator *(Vector3d vector, double factor)
        {
            return new Vector3d(vector.X * factor, vector.Y * factor, vector.Z * factor);
        }

        public static Vector3d operator *(double factor, Vector3d vector)
        {
            return vector * factor;
        }
    }
}
