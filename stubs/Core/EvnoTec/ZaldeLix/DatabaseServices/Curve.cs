// Stand-in for the host's drawing database: the base of entities that are curves, with a start and
// an end point.
using System;

using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public abstract class Curve : Entity
    {
        protected Curve()
        {
        }

        protected internal Curve(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        public abstract Point3d StartPoint { get; set; }
        public abstract Point3d EndPoint { get; set; }

        public virtual bool Closed
        {
            get { return false; }
        }

        internal override Point3d HandlePickPoint
        {
            get { return StartPoint; }
        }
    }
}
