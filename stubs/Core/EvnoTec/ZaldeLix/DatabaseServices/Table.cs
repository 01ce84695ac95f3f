// Stand-in for the host's drawing database: a table: rows and columns of cell values, placed as a
// block reference. A table may be linked to a data link from a cell on: the link's data then
// fills the table from that cell, and the table grows or shrinks to the data's size when updated.
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class Table : BlockReference
    {
        private int m_rows;
        private int m_columns;
        private List<object> m_values = new List<object>();
        private ObjectId m_dataLink;
        private int m_linkRow;
        private int m_linkColumn;
        private bool m_suppressRegenerate;

        public Table()
            : base(Point3d.Origin, ObjectId.Null)
        {
        }

        public int NumRows
        {
            get { return m_rows; }
        }

        public int NumColumns
        {
            get { return m_columns; }
        }

        public RowsCollection Rows
        {
            get { return new RowsCollection(this); }
        }

        public ColumnsCollection Columns
        {
            get { return new ColumnsCollection(this); }
        }

        public CellCollection Cells
        {
            get { return new CellCollection(this); }
        }

        /// <summary>
        /// Sets the number of rows and columns; values of cells that stay are kept.
        /// </summary>
        public void SetSize(int rows, int columns)
        {
            AssertWriteEnabled();
            if (rows < 1 || columns < 1)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            EnsureBlock();
            Resize(rows, columns);
        }

        /// <summary>
        /// Links the table, from the cell on, to the data link; with update, the link's data is
        /// brought in at once.
        /// </summary>
        public void SetDataLink(int row, int column, ObjectId dataLinkId, bool update)
        {
            AssertWriteEnabled();
            CheckCell(row, column);
            if (!(Database.ObjectFromId(dataLinkId) is DataLink))
            {
                throw new Runtime.Exception(ErrorStatus.WrongObjectType);
            }
            EnsureBlock();
            m_dataLink = dataLinkId;
            m_linkRow = row;
            m_linkColumn = column;
            if (update)
            {
                UpdateDataLink(UpdateDirection.SourceToData, UpdateOption.None);
            }
        }

        /// <summary>
        /// The data links the table shows.
        /// </summary>
        public ObjectIdCollection GetDataLink()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            if (!m_dataLink.IsNull)
            {
                ids.Add(m_dataLink);
            }
            return ids;
        }

        /// <summary>
        /// While true, changes do not redraw the table (the host draws no tables: only the flag
        /// is kept).
        /// </summary>
        public void SuppressRegenerateTable(bool suppress)
        {
            m_suppressRegenerate = suppress;
        }

        internal override string DxfName
        {
            get { return "ACAD_TABLE"; }
        }

        internal void CheckCell(int row, int column)
        {
            if (row < 0 || column < 0 || row >= m_rows || column >= m_columns)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput, "No cell " + row + "," + column);
            }
        }

        internal object GetCellValue(int row, int column)
        {
            CheckCell(row, column);
            return m_values[row * m_columns + column];
        }

        internal void SetCellValue(int row, int column, object value)
        {
            AssertWriteEnabled();
            CheckCell(row, column);
            m_values[row * m_columns + column] = value;
        }

        internal ObjectId LinkedDataLink(int row, int column)
        {
            return !m_dataLink.IsNull && row >= m_linkRow && column >= m_linkColumn ? m_dataLink : ObjectId.Null;
        }

        /// <summary>
        /// Updates the data link and shows its data from the linked cell on.
        /// </summary>
        internal void UpdateDataLink(UpdateDirection direction, UpdateOption option)
        {
            AssertWriteEnabled();
            DataLink link = Database.ObjectFromId(m_dataLink) as DataLink;
            if (link == null || link.IsErased)
            {
                throw new Runtime.Exception(ErrorStatus.WasErased);
            }
            HostTransaction top = link.Database.TransactionState.Top;
            if (top != null)
            {
                top.Open(link, OpenMode.ForWrite);
            }
            link.Update(direction, option);
            TableContent content = link.LinkedData as TableContent;
            if (content == null)
            {
                return;
            }
            Resize(m_linkRow + content.NumberOfRows, m_linkColumn + content.NumberOfColumns);
            for (int r = 0; r < content.NumberOfRows; r++)
            {
                for (int c = 0; c < content.NumberOfColumns; c++)
                {
                    m_values[(m_linkRow + r) * m_columns + m_linkColumn + c] = content.GetValue(r, c);
                }
            }
        }

        /// <summary>
        /// A table in a drawing references an anonymous block of its own, named "*T" and a
        /// number, made the first time the table is laid out there.
        /// </summary>
        private void EnsureBlock()
        {
            if (Database == null || !BlockTableRecord.IsNull)
            {
                return;
            }
            int n = 1;
            while (!Database.BlockTable.Find("*T" + n).IsNull)
            {
                n++;
            }
            BlockTableRecord block = new BlockTableRecord();
            block.SetName("*T" + n);
            BlockTableRecord = Database.BlockTable.AddRecord(block);
        }

        private void Resize(int rows, int columns)
        {
            List<object> values = new List<object>(new object[rows * columns]);
            for (int r = 0; r < System.Math.Min(rows, m_rows); r++)
            {
                for (int c = 0; c < System.Math.Min(columns, m_columns); c++)
                {
                    values[r * columns + c] = m_values[r * m_columns + c];
                }
            }
            m_values = values;
            m_rows = rows;
            m_columns = columns;
        }
    
        /// <summary>
        /// Whether some cells of the table are selected (set by the host's table editing).
        /// </summary>
        public bool HasSubSelection { get; set; }
}
}
