// Stand-in for the host's drawing database: an axis-aligned box around geometry.
using System;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public struct Extents3d
    {
        private Point3d m_min;
        private Point3d m_max;

        /// <summary>
        /// The box of the two corners, in any order.
        /// </summary>
        public Extents3d(Point3d min, Point3d max)
        {
            m_min = new Point3d(Math.Min(min.X, max.X), Math.Min(min.Y, max.Y), Math.Min(min.Z, max.Z));
            m_max = new Point3d(Math.Max(min.X, max.X), Math.Max(min.Y, max.Y), Math.Max(min.Z, max.Z));
        }

        public Point3d MinPoint
        {
            get { return m_min; }
        }

        public Point3d MaxPoint
        {
            get { return m_max; }
        }

        public void AddPoint(Point3d point)
        {
            m_min = new Point3d(Math.Min(m_min.X, point.X), Math.Min(m_min.Y, point.Y), Math.Min(m_min.Z, point.Z));
            m_max = new Point3d(Math.Max(m_max.X, point.X), Math.Max(m_max.Y, point.Y), Math.Max(m_max.Z, point.Z));
        }

        public void AddExtents(Extents3d extents)
        {
            AddPoint(extents.m_min);
            AddPoint(extents.m_max);
        }

        public override string ToString()
        {
            return "(" + m_min + "," + m_max + ")";
        }
    }
}
