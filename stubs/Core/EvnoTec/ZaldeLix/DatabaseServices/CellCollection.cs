// Stand-in for the host's drawing database: the cells of a table, by row and column.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class CellCollection
    {
        private readonly Table m_table;

        internal CellCollection(Table table)
        {
            m_table = table;
        }

        public Cell this[int row, int column]
        {
            get
            {
                m_table.CheckCell(row, column);
                return new Cell(m_table, row, column);
            }
        }
    }
}
