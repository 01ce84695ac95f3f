// Stand-in for the host's Geometry library: an ordered list of points.
using System.Collections.ObjectModel;

namespace EvnoTec.ZaldeLix.Geometry
{
    public class Point3dCollection : Collection<Point3d>
    {
        public Point3dCollection()
        {
        }

        public Point3dCollection(Point3d[] points)
        {
            foreach (Point3d p in points)
                Add(p);
        }

        public Point3d[] ToArray()
        {
            Point3d[] result = new Point3d[Count];
            CopyTo(result, 0);
            return result;
        }
    }
}
