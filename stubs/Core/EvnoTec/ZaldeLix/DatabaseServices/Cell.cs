// Stand-in for the host's drawing database: one cell of a table: its value, and the data link
// it shows when the table is linked.
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class Cell
    {
        private readonly Table m_table;
        private readonly int m_row;
        private readonly int m_column;

        internal Cell(Table table, int row, int column)
        {
            m_table = table;
            m_row = row;
            m_column = column;
        }

        public int Row
        {
            get { return m_row; }
        }

        public int Column
        {
            get { return m_column; }
        }

        public object Value
        {
            get { return m_table.GetCellValue(m_row, m_column); }
            set { m_table.SetCellValue(m_row, m_column, value); }
        }

        public string TextString
        {
            get
            {
                object value = Value;
                return value == null ? "" : value.ToString();
            }
            set { Value = value; }
        }

        /// <summary>
        /// The cell is in the range the table's data link fills.
        /// </summary>
        public bool IsLinked
        {
            get { return !m_table.LinkedDataLink(m_row, m_column).IsNull; }
        }

        /// <summary>
        /// The data link the cell shows; null when it is not linked.
        /// </summary>
        public ObjectId? DataLink
        {
            get
            {
                ObjectId id = m_table.LinkedDataLink(m_row, m_column);
                return id.IsNull ? (ObjectId?)null : id;
            }
        }

        /// <summary>
        /// Updates the cell's data link from its source and shows the new data in the table.
        /// </summary>
        public void UpdateDataLink(UpdateDirection direction, UpdateOption option)
        {
            if (!IsLinked)
            {
                throw new Runtime.Exception(ErrorStatus.NotApplicable, "The cell is not linked");
            }
            m_table.UpdateDataLink(direction, option);
        }
    }
}
