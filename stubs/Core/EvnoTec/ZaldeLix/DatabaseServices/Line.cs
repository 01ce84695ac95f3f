// Stand-in for the host's drawing database: a straight line between two points.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class Line : Curve
    {
        private Point3d m_start;
        private Point3d m_end;

        public Line()
        {
        }

        public Line(Point3d pointer1, Point3d pointer2)
        {
            m_start = pointer1;
            m_end = pointer2;
        }

        public override Point3d StartPoint
        {
            get { return m_start; }
            set
            {
                AssertWriteEnabled();
                m_start = value;
            }
        }

        public override Point3d EndPoint
        {
            get { return m_end; }
            set
            {
                AssertWriteEnabled();
                m_end = value;
            }
        }

        public Vector3d Delta
        {
            get { return m_end - m_start; }
        }

        [UnitType(UnitType.Distance)]
        public double Length
        {
            get { return m_start.DistanceTo(m_end); }
        }

        /// <summary>
        /// The direction in the XY plane, from 0 to 2 pi counterclockwise from the X axis.
        /// </summary>
        [UnitType(UnitType.Angle)]
        public double Angle
        {
            get
            {
                double angle = Math.Atan2(m_end.Y - m_start.Y, m_end.X - m_start.X);
                return angle < 0.0 ? angle + 2.0 * Math.PI : angle;
            }
        }

        internal override string DxfName
        {
            get { return "LINE"; }
        }

        internal override void GetCurves(List<HostCurve> curves, Matrix3d transform)
        {
            HostCurve.Segment(m_start, m_end).AddTransformed(curves, transform);
        }

        /// <summary>
        /// 10 start point, 11 end point.
        /// </summary>
        internal override void AddDxfValues(List<TypedValue> values)
        {
            base.AddDxfValues(values);
            values.Add(new TypedValue(10, m_start));
            values.Add(new TypedValue(11, m_end));
        }
    }
}
