// Stand-in for the host's drawing database: rows and columns of values that a data adapter fills
// and a table shows.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    /// <summary>
    /// Keeps values as a list of rows, each holding NumberOfColumns slots, so AppendColumn widens
    /// every row and AppendRow gives new rows the current width. Check lets any column through
    /// while there are no columns, and only row 0 while there are no rows.
    /// </summary>
    public class TableContent : LinkedData
    {
        private readonly List<List<object>> m_rows = new List<List<object>>();
        private int m_columns;

        public TableContent()
        {
        }

        public int NumberOfRows
        {
            get { return m_rows.Count; }
        }

        public int NumberOfColumns
        {
            get { return m_columns; }
        }

        /// <summary>
        /// Adds empty rows at the end; gives the index of the first.
        /// </summary>
        public int AppendRow(int count)
        {
            int first = m_rows.Count;
            for (int i = 0; i < count; i++)
            {
                m_rows.Add(new List<object>(new object[m_columns]));
            }
            return first;
        }

        public int AppendColumn(int count)
        {
            int first = m_columns;
            m_columns += count;
            foreach (List<object> row in m_rows)
            {
                row.AddRange(new object[count]);
            }
            return first;
        }

        public void DeleteRow(int row, int count)
        {
            Check(row + count - 1, 0);
            m_rows.RemoveRange(row, count);
        }

        public void DeleteColumn(int column, int count)
        {
            Check(0, column + count - 1);
            foreach (List<object> row in m_rows)
            {
                row.RemoveRange(column, count);
            }
            m_columns -= count;
        }

        public object GetValue(int row, int column)
        {
            Check(row, column);
            return m_rows[row][column];
        }

        public void SetValue(int row, int column, object value)
        {
            Check(row, column);
            m_rows[row][column] = value;
        }

        private void Check(int row, int column)
        {
            if (row < 0 || column < 0 || (m_rows.Count > 0 && row >= m_rows.Count) || (m_columns > 0 && column >= m_columns) || (m_rows.Count == 0 && row > 0))
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput, "No cell " + row + "," + column);
            }
        }
    }
}
