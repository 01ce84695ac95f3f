// Stand-in for the host's Geometry library: a 4x4 transformation matrix, row-major.
using System.Globalization;
using System.Text;

namespace EvnoTec.ZaldeLix.Geometry
{
    public struct Matrix3d
    {
        private double[] m_data;

        public Matrix3d(double[] data)
        {
            m_data = (double[])data.Clone();
        }

        private double[] Data
        {
            get { return m_data ?? Identity.m_data; }
        }

        public double this[int row, int column]
        {
            get { return Data[row * 4 + column]; }
        }

        public static Matrix3d Identity
        {
            get { return new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }); }
        }

        public static Matrix3d Displacement(Vector3d v)
        {
            return new Matrix3d(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z, 0, 0, 0, 1 });
        }

        public static Point3d operator *(Matrix3d m, Point3d p)
        {
            double[] d = m.Data;
            double w = d[12] * p.X + d[13] * p.Y + d[14] * p.Z + d[15];
            return new Point3d((d[0] * p.X + d[1] * p.Y + d[2] * p.Z + d[3]) / w,
                               (d[4] * p.X + d[5] * p.Y + d[6] * p.Z + d[7]) / w,
                               (d[8] * p.X + d[9] * p.Y + d[10] * p.Z + d[11]) / w);
        }

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            double[] r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i * 4 + j] += a.Data[i * 4 + k] * b.Data[k * 4 + j];
            return new Matrix3d(r);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 4; i++)
            {
                sb.Append('(');
                for (int j = 0; j < 4; j++)
                {
                    if (j > 0) sb.Append(',');
                    sb.Append(Data[i * 4 + j].ToString(CultureInfo.InvariantCulture));
                }
                sb.Append(')');
            }
            return "(" + sb + ")";
        }

        /// <summary>
        /// The same text as ToString, with each number formatted by the provider (the current
        /// culture for null).
        /// </summary>
        public string ToString(System.IFormatProvider provider)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 4; i++)
            {
                sb.Append('(');
                for (int j = 0; j < 4; j++)
                {
                    if (j > 0) sb.Append(',');
                    sb.Append(Data[i * 4 + j].ToString(provider));
                }
                sb.Append(')');
            }
            return "(" + sb + ")";
        }

        /// <summary>
        /// This matrix times the one on the right: the right one is applied to a point first.
        /// </summary>
        public Matrix3d PostMultiplyBy(Matrix3d rightSide)
        {
            return this * rightSide;
        }

        /// <summary>
        /// The one on the left times this matrix: this one is applied to a point first.
        /// </summary>
        public Matrix3d PreMultiplyBy(Matrix3d leftSide)
        {
            return leftSide * this;
        }
    }
}
