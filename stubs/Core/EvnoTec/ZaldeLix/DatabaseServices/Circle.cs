// Stand-in for the host's drawing database: a circle in a plane parallel to XY.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class Circle : Curve
    {
        private Point3d m_center;
        private double m_radius;

        public Circle()
        {
        }

        /// <summary>
        /// The normal is kept only as the Z axis: the host's circles lie parallel to XY.
        /// </summary>
        public Circle(Point3d center, Vector3d normal, double radius)
        {
            m_center = center;
            m_radius = radius;
        }

        public Point3d Center
        {
            get { return m_center; }
            set
            {
                AssertWriteEnabled();
                m_center = value;
            }
        }

        /// <summary>
        /// Must be positive.
        /// </summary>
        [UnitType(UnitType.Distance)]
        public double Radius
        {
            get { return m_radius; }
            set
            {
                AssertWriteEnabled();
                if (!(value > 0.0))
                {
                    throw new Runtime.Exception(ErrorStatus.InvalidInput);
                }
                m_radius = value;
            }
        }

        [UnitType(UnitType.Distance)]
        public double Diameter
        {
            get { return 2.0 * m_radius; }
            set { Radius = value / 2.0; }
        }

        [UnitType(UnitType.Distance)]
        public double Circumference
        {
            get { return 2.0 * Math.PI * m_radius; }
            set { Radius = value / (2.0 * Math.PI); }
        }

        public Vector3d Normal
        {
            get { return new Vector3d(0.0, 0.0, 1.0); }
        }

        /// <summary>
        /// A circle starts and ends at angle 0, on the X axis through its center.
        /// </summary>
        public override Point3d StartPoint
        {
            get { return new Point3d(m_center.X + m_radius, m_center.Y, m_center.Z); }
            set { throw new Runtime.Exception(ErrorStatus.NotApplicable); }
        }

        public override Point3d EndPoint
        {
            get { return StartPoint; }
            set { throw new Runtime.Exception(ErrorStatus.NotApplicable); }
        }

        public override bool Closed
        {
            get { return true; }
        }

        internal override string DxfName
        {
            get { return "CIRCLE"; }
        }

        internal override void GetCurves(List<HostCurve> curves, Matrix3d transform)
        {
            HostCurve.Circle(m_center, m_radius).AddTransformed(curves, transform);
        }

        /// <summary>
        /// 10 center, 40 radius.
        /// </summary>
        internal override void AddDxfValues(List<TypedValue> values)
        {
            base.AddDxfValues(values);
            values.Add(new TypedValue(10, m_center));
            values.Add(new TypedValue(40, m_radius));
        }
    }
}
