// Stand-in for the host's Geometry library: a point in the plane.
namespace EvnoTec.ZaldeLix.Geometry
{
    public struct Point2d
    {
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }
}
