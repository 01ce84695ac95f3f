// Stand-in for the host's drawing database: the columns of a table.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class ColumnsCollection
    {
        private readonly Table m_table;

        internal ColumnsCollection(Table table)
        {
            m_table = table;
        }

        public int Count
        {
            get { return m_table.NumColumns; }
        }
    }
}
