/*
 * Event arguments carrying the 3D point where a double click began. Only this assembly can create
 * them, and the point is read-only.
 */
using System;
using EvnoTec.ZaldeLix.Geometry;
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class BeginDoubleClickEventArgs : System.EventArgs
    {
        private Point3d m_ptLocation;

        internal BeginDoubleClickEventArgs(Point3d location)
        {
            m_ptLocation = location;
        }

        public Point3d Location
        {
            get { return m_ptLocation; }
        }
    }
}
