// Stand-in for the host's drawing database: the rows of a table.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class RowsCollection
    {
        private readonly Table m_table;

        internal RowsCollection(Table table)
        {
            m_table = table;
        }

        public int Count
        {
            get { return m_table.NumRows; }
        }
    }
}
