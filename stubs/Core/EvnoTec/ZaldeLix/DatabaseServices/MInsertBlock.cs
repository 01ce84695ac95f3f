// Stand-in for the host's drawing database: a block reference repeated in rows and columns.
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class MInsertBlock : BlockReference
    {
        private int m_columns = 1;
        private int m_rows = 1;
        private double m_columnSpacing;
        private double m_rowSpacing;

        public MInsertBlock(Point3d position, ObjectId blockTableRecord, int columns, int rows, double columnSpacing, double rowSpacing)
            : base(position, blockTableRecord)
        {
            m_columns = columns;
            m_rows = rows;
            m_columnSpacing = columnSpacing;
            m_rowSpacing = rowSpacing;
        }

        public int Columns
        {
            get { return m_columns; }
        }

        public int Rows
        {
            get { return m_rows; }
        }

        public double ColumnSpacing
        {
            get { return m_columnSpacing; }
        }

        public double RowSpacing
        {
            get { return m_rowSpacing; }
        }
    }
}
