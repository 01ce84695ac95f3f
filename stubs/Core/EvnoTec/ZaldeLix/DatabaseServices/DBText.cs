// Stand-in for the host's drawing database: a single line of text. Its box, by which it is picked,
// starts at its position, is Height high and Height x WidthFactor wide for each character, and
// turns by Rotation.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    /// <summary>
    /// Each setter needs the text open for write; Height and WidthFactor throw InvalidInput on
    /// zero, negative or NaN, and null text is kept as empty. The box's four corners go to
    /// HostCurve.Area with the transform, and empty text still gets one character's width.
    /// Selection filters see the object under TEXT, with rotation in degrees.
    /// </summary>
    public class DBText : Entity
    {
        private string m_text = "";
        private Point3d m_position;
        private double m_height = 1.0;
        private double m_rotation;
        private double m_widthFactor = 1.0;

        public DBText()
        {
        }

        public string TextString
        {
            get { return m_text; }
            set
            {
                AssertWriteEnabled();
                m_text = value ?? "";
            }
        }

        public Point3d Position
        {
            get { return m_position; }
            set
            {
                AssertWriteEnabled();
                m_position = value;
            }
        }

        /// <summary>
        /// Must be positive.
        /// </summary>
        [UnitType(UnitType.Distance)]
        public double Height
        {
            get { return m_height; }
            set
            {
                AssertWriteEnabled();
                if (!(value > 0.0))
                {
                    throw new Runtime.Exception(ErrorStatus.InvalidInput);
                }
                m_height = value;
            }
        }

        /// <summary>
        /// In radians, counterclockwise from the X axis.
        /// </summary>
        [UnitType(UnitType.Angle)]
        public double Rotation
        {
            get { return m_rotation; }
            set
            {
                AssertWriteEnabled();
                m_rotation = value;
            }
        }

        public double WidthFactor
        {
            get { return m_widthFactor; }
            set
            {
                AssertWriteEnabled();
                if (!(value > 0.0))
                {
                    throw new Runtime.Exception(ErrorStatus.InvalidInput);
                }
                m_widthFactor = value;
            }
        }

        internal override string DxfName
        {
            get { return "TEXT"; }
        }

        internal override Point3d HandlePickPoint
        {
            get { return m_position; }
        }

        internal override void GetCurves(List<HostCurve> curves, Matrix3d transform)
        {
            double width = m_height * m_widthFactor * Math.Max(1, m_text.Length);
            double cos = Math.Cos(m_rotation);
            double sin = Math.Sin(m_rotation);
            Point3d p = m_position;
            Point3d[] corners =
            {
                p,
                new Point3d(p.X + width * cos, p.Y + width * sin, p.Z),
                new Point3d(p.X + width * cos - m_height * sin, p.Y + width * sin + m_height * cos, p.Z),
                new Point3d(p.X - m_height * sin, p.Y + m_height * cos, p.Z)
            };
            HostCurve.Area(corners).AddTransformed(curves, transform);
        }

        /// <summary>
        /// 1 text, 10 position, 40 height, 50 rotation in degrees, 41 width factor.
        /// </summary>
        internal override void AddDxfValues(List<TypedValue> values)
        {
            base.AddDxfValues(values);
            values.Add(new TypedValue(1, m_text));
            values.Add(new TypedValue(10, m_position));
            values.Add(new TypedValue(40, m_height));
            values.Add(new TypedValue(50, m_rotation * 180.0 / Math.PI));
            values.Add(new TypedValue(41, m_widthFactor));
        }
    }
}
