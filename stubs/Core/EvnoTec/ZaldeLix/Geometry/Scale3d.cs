// Stand-in for the host's Geometry library: scale factors along the three axes.
using System.Globalization;

namespace EvnoTec.ZaldeLix.Geometry
{
    public struct Scale3d
    {
        public Scale3d(double factor)
            : this(factor, factor, factor)
        {
        }

        public Scale3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
        }

        /// <summary>
        /// The three factors are equal.
        /// </summary>
        public bool IsProportional()
        {
            return X == Y && Y == Z;
        }
    }
}
