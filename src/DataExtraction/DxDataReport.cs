/*
 * Turns the rows of a drawing data set's extracted table into report items and builds output
 * tables from them. Update copies the extracted table with each extract column's value formatter
 * applied. It then makes one DxDataReportItem per row, or per group of rows when a row hasher is
 * set, and marks each item selected or not from the column value filters. The change tracking,
 * summary and output data set builders read only selected items, so Update must run before any of
 * them and before Items, because the item list is created there. A few static helpers sort tables,
 * parse sort expressions and collapse the values of several rows into one.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
namespace EvnoTec.ZaldeLix.DataExtraction
{
    //************************************************************
    //
    //    class DxDataReport
    //
    //************************************************************

    partial class DxDataReport
    {

        #region DataMembers
        /// <summary>
        /// Supplies the extracted table, the key table and the template settings; every builder
        /// reads it.
        /// </summary>
        protected DrawingDataSet     m_dds;
        /// <summary>
        /// Optional; when set before Update, rows are grouped through GroupMatchingRows instead of
        /// making one item per row.
        /// </summary>
        protected IHashCodeProvider  m_rowHasher;
        /// <summary>
        /// Stays null until the first Update, so the members that walk it need Update to have run;
        /// it is rebuilt from scratch on each Update.
        /// </summary>
        protected ArrayList          m_items;//DxReportItem array
        /// <summary>
        /// Taken once in the constructor from the template's ExtractSettings.Columns; ValueFilter
        /// changes made through this class go onto those column objects.
        /// </summary>
        protected IDxColumns         m_columns;

        private String keyIDxColumn = "IDxColumn^";
        #endregion

     
        #region Ctor
        /// <summary>
        /// Dereferences dds.Template at once, so dds must be non-null and carry a template; no
        /// items exist until Update runs.
        /// </summary>
        public DxDataReport(DrawingDataSet dds)
        {
            m_dds     = dds;
            m_columns = dds.Template.ExtractSettings.Columns;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a value list from the named column across every row of every selected item and
        /// installs it as that column's ValueFilter, replacing any filter already there. Unselected
        /// items contribute nothing, so with none selected the filter starts empty. Always returns
        /// true; selections change only when InitializeSelections or Update runs again.
        /// </summary>
        public virtual bool AddValueListFilter(string columnName)
        {
            DxValueListFilter filter = new DxValueListFilter();

            foreach (DxDataReportItem rptItem in m_items)
            {
                if (rptItem.IsSelected)
                {
                    DataRow[] rows = rptItem.Rows;

                    for (int i = 0; i < rows.Length; ++i)
                    {
                        DataRow row = rows[i];

                        filter.Add(row[columnName]);
                    }
                }
            }

            // Indexing by name assumes the settings hold a column with this name.
            m_columns[columnName].ValueFilter = filter;
            return true;
        }
        /// <summary>
        ///  Take  an ArrayList of arbitrary rows from a bunch of different tables
        ///  and return a the resultant rows in a new table in the same order they were
        ///  presented.
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public static DataTable AssembleDataTable(ArrayList rows, ArrayList columns)
        {
            // Both lists must be non-null and non-empty; otherwise null is returned rather than an
            // empty table.
            if ((null != rows)    &&  (0 != rows.Count) &&
                (null != columns) &&  (0 != columns.Count))
            {
                //
                //  Create a new table with columns matching the list create above.
                //
                DataTable  dt     = new DataTable();

                foreach (Object o in columns)
                {
                    // Exact type test: a DataColumn keeps its data type, a string name gets a
                    // column of the DataTable default type (string), and any other entry is
                    // skipped.
                    if (o.GetType() == typeof(DataColumn))
                    {
                        DataColumn column = o as DataColumn;

                        dt.Columns.Add(column.ColumnName, column.DataType);
                    }
                    else if (o is string)
                    {
                        dt.Columns.Add(o as string);
                    }
                }

       
                //
                //  Create a new row for each row in the ArrayList provided.
                //
                foreach (DataRow sourceRow in rows)
                {
                    // Rows are appended in list order, so the result keeps the caller's order;
                    // every source row needs a column with each name.
                    DataRow newRow = dt.NewRow();

                    foreach (DataColumn column in dt.Columns)
                    {
                        //
                        //  We should never get the wrong datatype here because this method is used
                        //  after we have modified the DrawingDataSet.  The newly created extracted
                        //  data table should have compatitible types for any columns that are extracted.
                        //
                        newRow[column.ColumnName] = sourceRow[column.ColumnName];
                    }

                    dt.Rows.Add(newRow);
                }

                return dt;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Build a table in which each row contains an AcDxKeyId value for 
        /// displaying AcDxHandleData in a clickable hyperlink.
        /// </summary>
        /// <returns></returns>
        public virtual DataTable BuildChangeTrackingTable(bool bForDisplay)
        {
            // Returns null unless data has been extracted and the settings limit extraction to the
            // current drawing. Columns come from FindColumns with UIEnabled and Extract both
            // required, minus ReportOnly columns and any not present in the extracted table.
            if ((null != m_dds) && m_dds.Extracted && m_dds.Template.ExtractSettings.Drawings.CurrentDwgOnly)
            {
                IDxColumns extractedProperties = FindColumns(PropertyFlags.UIEnabled | PropertyFlags.Extract);
                DataTable dt = new DataTable();

                // The two fixed columns keep these names in display mode too; BuildOutputDataSet
                // reads AcDxKeyId back from the details rows.
                Type keyIdType = System.Type.GetType("System.Int32");
                DataColumn dcKeyId      = dt.Columns.Add("AcDxKeyId", keyIdType);
                DataColumn dcHandleData = dt.Columns.Add("AcDxHandleData");

                DataColumnCollection dcc = m_dds.ExtractedDataTable.Columns;

                foreach (IDxColumn column in extractedProperties)
                {
                    if (((column.Flags & PropertyFlags.ReportOnly) == 0) &&
                         dcc.Contains(column.ColumnName))
                    {
                        DataColumn dc = dcc[column.ColumnName];

                        // bForDisplay picks the alias as the column name; the row loop below must
                        // pick the same name, or its assignment would target a different column.
                        string s;
                        if (bForDisplay) 
                            s = column.DisplayNameAlias;
                        else
                            s = column.ColumnName;

                        DataColumn dcr = dt.Columns.Add(s, dc.DataType);
                    }
                }

                foreach (DxDataReportItem rptItem in m_items)
                {
                    if (rptItem.IsSelected)
                    {
                        DataRow[] rows = rptItem.Rows;

                        for (int i = 0; i < rows.Length; ++i)
                        {
                            DataRow srcRow = rows[i];
                            // KeyTable.Rows.Find searches by primary key, so the key table needs
                            // one on its key id column; the key row supplies the id and the handle
                            // data.
                            int keyId = (int)srcRow["AcDxKeyId"];

                            DataRow keyRow = m_dds.KeyTable.Rows.Find(keyId);

                            DataRow newRow = dt.NewRow();
                            newRow[dcKeyId]      = keyRow[dcKeyId.ColumnName];
                            newRow[dcHandleData] = keyRow[dcHandleData.ColumnName];

                            bool bAddRow = true;

                            // A row is kept only if every non-ReportOnly extracted column passes
                            // its ValueFilter; the first failing value drops the row and leaves
                            // the half-filled newRow unused.
                            foreach (IDxColumn column in extractedProperties)
                            {
                                if ((column.Flags & PropertyFlags.ReportOnly) == 0)
                                {
                                    object val = srcRow[column.ColumnName];

                                    if ((null != column.ValueFilter) && 
                                        (false == column.ValueFilter.IsOk(val)))
                                    {
                                        bAddRow = false;
                                        break;
                                    }
                                
                                    string s;
                                    if (bForDisplay) 
                                        s = column.DisplayNameAlias;
                                    else
                                        s = column.ColumnName;

                                    newRow[s] = val;
                                }
                            }

                            if (bAddRow)
                            {
                                dt.Rows.Add(newRow);
                            }
                        }
                    }
                }

                return dt;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same table, with raw column names instead of display aliases.
        /// </summary>
        public virtual DataTable BuildChangeTrackingTable()
        {
            return BuildChangeTrackingTable(false);
        }

        /// <summary>
        /// Build DataSet to describe the current set of extracting data.
        /// 
        /// This breaks the extracted data into the following DataTables:
        ///     KeyTable     - 1 entry for each drawing extracted, key to handle 
        ///                    data for each entity record in the extracted database
        /// 
        ///     DetailsTable - 1 entry for each selected row in the extracted data 
        ///                    with fields limited to those that have 
        ///                    AllowUserModifications set.  In addition to the
        ///                    user modifiable extracted columns, the
        ///                    "Details" table will include a primary key which 
        ///                    is the same as the AcDxKeyId for the corresponding
        ///                    entity record in the extracted data, and a column
        ///                    with the handle value for the entity record.
        ///                    
        ///     SummaryTable - 1 entry per ReportItem (in summary, there will
        ///                    be 1 ReportItem per row in the extracted database
        ///                    * however, the extracted data is further compacted
        ///                    by grouping all objects by type with equal context
        ///                    into a single row/entry in the summary table along
        ///                    with the number of occurrences; this includes
        ///                    all columns marked *only* as selectable/extractable
        /// </summary>
        /// <returns></returns>
        public virtual DataSet BuildOutputDataSet(bool summaryOnly)
        {
            // DataSet to be returned
            DataSet       dataSet = new DataSet();

            // Details and key tables exist only for a current-drawing extraction when the caller
            // wants more than the summary; BuildChangeTrackingTable may still return null, and
            // then neither table is added.
            if (!summaryOnly && m_dds.Template.ExtractSettings.Drawings.CurrentDwgOnly)
            {
                DataTable detailsTable = BuildChangeTrackingTable(true);

                if (detailsTable != null)
                {
                    detailsTable.TableName = "Details";

                    DataTable extractedTable = m_dds.KeyTable;
                    // Clone copies the key table's schema and name without its rows; the copy is
                    // then filled with the key rows matching the details rows, one per details row
                    // and in the same order.
                    DataTable keyTable       = extractedTable.Clone();

                    keyTable.Rows.Clear();

                    foreach (DataRow detailsRow in detailsTable.Rows)
                    {
                        // Find again needs the key table's primary key; cloning ItemArray keeps
                        // the new row from sharing the source row's array.
                        int keyId = (int)detailsRow["AcDxKeyId"];
                        DataRow detailsKeyRow = extractedTable.Rows.Find(keyId);
                        DataRow newKeyRow = keyTable.NewRow();
                        newKeyRow.ItemArray = (object[])detailsKeyRow.ItemArray.Clone();
                        keyTable.Rows.Add(newKeyRow);
                    }

                    dataSet.Tables.Add(keyTable);
                    dataSet.Tables.Add(detailsTable);
                }
            }

            // The summary is always added, so the result holds one table or three. It is built
            // after the details, and BuildSummaryTable can deselect items that fail the count
            // column's filter, so that deselection shows in later builds, not in this call's
            // Details table.
            DataTable summaryTable = BuildSummaryTable(true);
            summaryTable.TableName = "Summary";
            dataSet.Tables.Add(summaryTable);

            return dataSet;
        }

        /// <summary>
        /// Build a table in which each row contains only the propeties marked AsUIDisplayed
        /// This will build a table even when no extraction has occurred, but it cannot be called
        /// while the background extraction thread is busy.
        /// </summary>
        /// <returns>DataTable containing column values to display on a form</returns>
        /// 
        public virtual DataTable BuildSummaryTable(bool visibleColumnsOnly)
        {
            // Columns must have UIEnabled and Selected, and Visible as well when
            // visibleColumnsOnly is true; when it is false, the conditional ORs itemFlags with
            // itself and leaves it unchanged.
            PropertyFlags  itemFlags = PropertyFlags.UIEnabled | PropertyFlags.Selected;

            itemFlags |= visibleColumnsOnly ? PropertyFlags.Visible : itemFlags;

            IDxColumn countColumn = GetCountColumn();

            IDxColumns  uiProps   = FindColumns(itemFlags);

            // The extracted table supplies only data types; the values come from each item's
            // summary.
            DataTable e           = m_dds.ExtractedDataTable;
            DataTable rptTable    = new DataTable();

            foreach (IDxColumn p in uiProps)
            {
                string n    = p.DisplayNameAlias;
                DataColumn c = null;

                // ReportOnly columns get an untyped (string) column because they have no extracted
                // counterpart; other columns take the extracted column's type, and a column absent
                // from the extracted table gets no report column at all.
                if (p.Flags.HasFlag(PropertyFlags.ReportOnly))
                {
                    c = rptTable.Columns.Add(n);
                }
                else if (e.Columns.Contains(p.ColumnName))
                {
                    DataColumn dc = e.Columns[p.ColumnName];
                    c = rptTable.Columns.Add(n, dc.DataType);
                }

                if (c != null)
                {
                    // Tags the report column with its IDxColumn; SortDataTable copies this tag, so
                    // a sorted table still maps back to its settings.
                    c.ExtendedProperties["IDxColumn"] = p;
                }
            }

            // The count column is written only when it also passed the flag filter; otherwise it
            // is ignored.
            if ((countColumn != null) && !uiProps.Contains(countColumn.ColumnName))
            {
                countColumn = null;
            }

            foreach (DxDataReportItem item in m_items)
            {
                if (!item.IsSelected)
                    continue;

                DataRow row = rptTable.NewRow();

                // With a filter on the count, the count is tested and written as a string, so an
                // item grouping 3 rows tests "3". An item that fails is marked not selected on the
                // item itself, which lasts after this call, and gets no row. Without a filter, the
                // count is written as an int.
                if (countColumn != null)
                {
                    if (countColumn.ValueFilter != null)
                    {
                        int x = item.RowCount;
                        string xStr = x.ToString();
                        if (countColumn.ValueFilter.IsOk(xStr))
                        {
                            row[countColumn.DisplayNameAlias] = xStr;
                        }
                        else
                        {
                            item.IsSelected = false;
                            continue;
                        }
                    }
                    else
                    {
                        row[countColumn.DisplayNameAlias] = item.RowCount;
                    }
                }

                // Only summary keys that match a UI column by ColumnName are copied, under that
                // column's display alias. A row whose summary matches none is dropped, even when
                // its count was set.
                Hashtable ht        = item.GetSummary();

                bool      addRow    = false;

                foreach (IDxColumn col in uiProps)
                {
                    if (ht.Contains(col.ColumnName))
                    {
                        row[col.DisplayNameAlias] = ht[col.ColumnName];
                        addRow = true;
                    }
                }

                if (addRow)
                {
                    rptTable.Rows.Add(row);
                }
            }

            // A non-empty SortExpression returns a new sorted table; if the expression fails to
            // parse or names no column here, SortDataTable hands back rptTable itself.
            string sortExpression = m_dds.Template.ExtractSettings.SortExpression;

            if ((sortExpression != null) && (sortExpression.Length > 0))
            {
                return SortDataTable(rptTable, sortExpression);
            }
            else
            {
                return rptTable;
            }
        }
        /// <summary>
        /// Keeps columns whose Flags contain every bit of flags, not any one of them. For example,
        /// UIEnabled|Extract skips a column that has only Extract. Passing no flags matches every
        /// column.
        /// </summary>
        public virtual IDxColumns FindColumns(PropertyFlags flags)
        {
            DxColumns columns = new DxColumns(m_columns.Count);

            foreach (IDxColumn column in m_columns)
            {
                if ((column.Flags & flags) == flags)
                {
                    columns.Add(column);
                }
            }

            return columns;
        }

        /// <summary>
        /// From a list of DataRow objects, 
        /// return the value associated with the specified columnName if
        /// every row has the same value, and 'Varies' otherwise
        /// </summary>
        /// <param name="rows">An ArrayList of DataRow objects</param>
        /// <param name="columnName">Name of of column to collect</param> 
        /// <returns>The common value, 'Varies', or empty string</returns>
        public static object GetCommonValueOrVaries(ArrayList rows, string columnName)
        {
            // A null or empty list gives an empty string, and a first row without the column gives
            // null. A single row returns its value unchanged, DBNull included, because conversion
            // to null happens only in the multi-row branch.
            if ((null != rows) && (0 != rows.Count))
            {
                DataRow dr = rows[0] as DataRow;

                if (dr.Table.Columns.Contains(columnName) == false)
                {
                    return null;
                }

                object first = dr[columnName];

                if (1 != rows.Count)
                {
                    // Must match or flagged as Varies

                    string varies = LocalResources.GetString("Varies");

                    // The loop includes the first row, which always matches itself. Values compare
                    // by their ToString text, so an int 5 and the string "5" count as equal, and a
                    // DBNull after a non-null first value reads as empty text.
                    foreach (DataRow drx in rows)
                    {
                        object val = drx[columnName];

                        if (first.GetType() == typeof(System.DBNull))
                        {
                            if (val.GetType() == typeof(System.DBNull))
                            {
                                continue;
                            }
                            else
                            {
                                return varies;
                            }
                        }

                        if (first.ToString().CompareTo(val.ToString()) != 0)
                        {
                            return varies;
                        }
                    }

                    // Ok the values matched

                    if (first.GetType() == typeof(System.DBNull))
                    {
                        // Reaching here with a DBNull first value means every row was DBNull; such
                        // a set returns null instead of DBNull.
                        first = null;
                    }
                }

                return first;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// column may be a DataColumn or a column name. Values are made unique, ignoring case, by
        /// their lowercased ToString text, and the first value seen is kept in row order. For
        /// example, "Door", "door" and "DOOR" give one entry, "Door".
        /// </summary>
        public static ArrayList GetUniqueValuesInColumn(DataTable dt, Object column)
        {
            DataColumn c = null;

            if (column.GetType() == typeof(DataColumn))
            {
                c = column as DataColumn;
            }
            else if (column.GetType() == typeof(string))
            {
                c = dt.Columns[column as string];
            }

            Hashtable ht     = new Hashtable(dt.Rows.Count);
            ArrayList vals   = new ArrayList(dt.Rows.Count);

            foreach (DataRow row in dt.Rows)
            {
                Object val = row[c];

                // DBNull yields empty text, so a DBNull and an empty string share one entry.
                string hashable = val.ToString().ToLower();

                if (!ht.Contains(hashable))
                {
                    ht[hashable] = val;
                    vals.Add(val);
                }
            }

            return vals;
        }

        /// <summary>
        /// Looks up the instance-count column in the settings by its fixed name; returns null when
        /// the settings lack it.
        /// </summary>
        public IDxColumn GetCountColumn()
        {
            string colName = "AcDxProp_ObjectInstanceCount";

            if (Columns.Contains(colName))
                return Columns[colName];
            return null;
        }

        /// <summary>
        /// Convenience overload that uses the table's rows in table order.
        /// </summary>
        public static ArrayList GroupMatchingRows(DataTable dt, IHashCodeProvider rowHasher)
        {
            return GroupMatchingRows(dt.Rows, rowHasher);
        }
        /// <summary>
        /// Copies the collection into an ArrayList and passes it to the ArrayList overload; Update
        /// iterates the result as ArrayLists of rows, one per report item.
        /// </summary>
        public static ArrayList GroupMatchingRows(DataRowCollection datarows, IHashCodeProvider rowHasher)
        {
            ArrayList rows = new ArrayList(datarows.Count);

            for (int i = 0; i < datarows.Count; ++i)
            {
                rows.Add(datarows[i]);
            }

            return GroupMatchingRows(rows, rowHasher);
        }

        /// <summary>
        /// Recomputes every item's IsSelected and overwrites earlier choices. An item is selected
        /// only when each of its rows passes the ValueFilter of each Extract column, and columns
        /// without a filter pass all values. An item with no rows stays selected. For example, a
        /// filter that rejects a value in the second of three rows deselects the item, and the
        /// third row is not checked.
        /// </summary>
        public virtual void InitializeSelections()
        {
            IDxColumns extractingProps  = FindColumns(PropertyFlags.Extract);

            foreach (DxDataReportItem rptItem in Items)
            {
                bool bOk = true;

                DataRow[] rows = rptItem.Rows;

                // Testing bOk in the condition stops at the first failing row; the inner break
                // stops at the first failing column.
                for (int i = 0; i < rows.Length && bOk; ++i)
                {
                    DataRow row = rows[i];

                    foreach (IDxColumn col in extractingProps)
                    {
                        bOk = (null == col.ValueFilter) ||
                              (col.ValueFilter.IsOk(row[col.ColumnName]));

                        if (!bOk)
                        {
                            break;
                        }
                    }
                }

                rptItem.IsSelected = bOk;
            }

        }

        /// <summary>
        /// True when every bit of test is set in mask; a zero test is always true.
        /// </summary>
        public static bool IsBit(PropertyFlags mask, PropertyFlags test)
        {
            return ((mask & test) == test);
        }

        /// <summary>
        /// True only when UIEnabled, Extract and Selected are all set.
        /// </summary>
        public static bool IsSelected(PropertyFlags flags)
        {
            return ((flags & (PropertyFlags.UIEnabled | PropertyFlags.Extract | PropertyFlags.Selected)) == 
                                        (PropertyFlags.UIEnabled | PropertyFlags.Extract | PropertyFlags.Selected));
        }

        /// <summary>
        /// Returns a new table with dt's schema and its rows in sorted order; dt keeps its rows and
        /// ends with its own columns. For a string column whose values all convert through
        /// DxRealFormatter.StringToDouble, sorting uses a temporary Double column, so "9" can sort
        /// before "10" ascending.
        /// </summary>
        public static DataTable SortDataTable(DataTable dt, DataColumn dc, bool bAscending)
        {
            DataColumn  sortColumn = getSortColumn(dc);             // Use raw values to preserve sort order

            // rptTable takes shape of the source table. It will remain empty if the source table
            // does not contain any rows when sorting occurs.  We could use dt.Rows.Clear() instead,
            // but this is safer.
            DataTable rptTable  = dt.Clone();
            rptTable.Rows.Clear();

            
            // dt already holds any temporary sort column, and the clone above carries it too, so
            // rows copy by ordinal without gaps.
            DataView dv = new DataView(dt);

            string  oper;
            
            if (bAscending)
                oper = "ASC";
            else
                oper = "DESC";

            // Brackets let names with spaces pass through the Sort expression.
            dv.Sort = "[" + sortColumn.ColumnName.ToString() + "] " + oper;

            // Copy DxColumns extended property on each column to the target DataTable 
            // so that we know which IDxColumn represents it. (Used in hidden hyperlink
            // implementation in the View)
            foreach (DataColumn targetColumn in rptTable.Columns)
            {
                DataColumn sourceColumn = dt.Columns[targetColumn.ColumnName];

                if (sourceColumn.ExtendedProperties.Contains("IDxColumn"))
                {
                    targetColumn.ExtendedProperties["IDxColumn"] = 
                        sourceColumn.ExtendedProperties["IDxColumn"];
                }
            }

            foreach (DataRowView drv in dv)
            {
                DataRow newRow = rptTable.NewRow();


                foreach (DataColumn col in dt.Columns)
                {
                    // Ordinals line up because rptTable was cloned from dt with the same columns.
                    newRow[col.Ordinal] = drv.Row[col.Ordinal];
                }

                rptTable.Rows.Add(newRow);
            }

            // A different column means getSortColumn added the temporary one; it is removed from
            // both tables at the same ordinal so neither keeps it.
            if (dc != sortColumn)
            {
                int  ordinalTC = sortColumn.Ordinal;

                dt.Columns.RemoveAt(ordinalTC);
                rptTable.Columns.RemoveAt(ordinalTC);
            }

            return rptTable;
        }

        /// <summary>
        /// Parses an expression such as "[Name] DESC" and sorts by that column. Returns dt itself,
        /// not a copy, when the expression is empty or names a column dt lacks.
        /// </summary>
        public static DataTable SortDataTable(DataTable dt, string sortExpression)
        {
            string  colName = "";
            int     sortOrder = 0;

            if (!parseSortExpression(sortExpression, ref colName, ref sortOrder))
            {
                return dt;          // No sortExpression to deal with
            }

            if (!dt.Columns.Contains(colName))
            {
                return dt;
            }

            DataColumn dc = dt.Columns[colName];

            // parseSortExpression yields 1 or -1, so a positive value means ascending.
            return SortDataTable(dt, dc, sortOrder > 0 ? true : false);
        }

        /// <summary>
        /// Rebuilds the items from a formatted copy of the extracted table, so item rows belong to
        /// that copy, not to the extracted table. Without a row hasher each row becomes its own
        /// item; with one, each group from GroupMatchingRows becomes an item. Items start
        /// unselected, and InitializeSelections then sets their selection from the filters.
        /// </summary>
        public void Update()
        {
            DataTable dt = ApplyFormattingToExtractedData();

            if (null != dt)
            {
                if (m_items == null)
                {
                    m_items = new ArrayList();
                }
                else
                {
                    // Clearing drops every item, together with any selection made on it.
                    m_items.Clear();
                }

                IHashCodeProvider hasher = m_rowHasher;

                if (null == hasher)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        ArrayList rows = new ArrayList(1);

                        rows.Add(row);

                        m_items.Add(CreateReportItem(rows, false));
                    }
                }
                else
                {
                    foreach (ArrayList rows in GroupMatchingRows(dt, hasher))
                    {
                        m_items.Add(CreateReportItem(rows, false));
                    }
                }

                InitializeSelections();
            }
        }
        #endregion

        #region Virtuals

        /// <summary>
        /// Copies rows in order into a schema clone. A column gets its formatter's output only when
        /// it is in the settings, has a ValueFormatter and has the Extract flag; otherwise it gets
        /// its raw value.
        /// </summary>
        protected DataTable ApplyFormattingToExtractedData()
        {
            // Create a temp table that is just like the incoming data - but with formatting
            // applied to the encoded types.

            PropertyFlags extractFlags = PropertyFlags.Extract;

            DataTable formattedTable = m_dds.ExtractedDataTable.Clone();

            foreach (DataRow row in m_dds.ExtractedDataTable.Rows)
            {
                DataRow newRow = formattedTable.NewRow();

                foreach (DataColumn col in m_dds.ExtractedDataTable.Columns)
                {
                    // Columns unknown to the settings are copied unchanged.
                    if (!Columns.Contains(col.ColumnName))
                    {
                        newRow[col.ColumnName] = row[col];
                    }
                    else
                    {
                        IDxColumn column = Columns[col.ColumnName];

                        if ((null != column) &&
                            (null != column.ValueFormatter) &&
                            ((column.Flags & extractFlags) == extractFlags))
                        {
                            // The formatted value goes into a column of the original data type, so
                            // it has to fit that type.
                            newRow[column.ColumnName] = column.ValueFormatter.Format(row[column.ColumnName]);
                        }
                        else
                        {
                            newRow[column.ColumnName] = row[column.ColumnName];
                        }
                    }
                }

                formattedTable.Rows.Add(newRow);
            }

            return formattedTable;
        }

        /// <summary>
        /// Factory that Update calls for every item; a subclass can override it to supply its own
        /// item type.
        /// </summary>
        protected virtual DxDataReportItem CreateReportItem(ArrayList rows, bool isSelected)
        {
            return new DxDataReportItem(this, rows, isSelected);
        }

        /// <summary>
        /// Returns dc itself unless it is a string column in a table with rows and every value
        /// converts to a double. In that case it adds a Double column holding those numbers to dc's
        /// table and returns that column instead.
        /// </summary>
        protected static DataColumn getSortColumn(DataColumn dc)
        {
            if (dc.DataType != typeof(System.String))
            {
                return dc;
            }

            DataTable dt = dc.Table;

            if ((null == dt) || (0 == dt.Rows.Count))
            {
                return dc;
            }

            //
            //  The values should have been encoded (including the null values) before getting here.
            //
            double[] vals = new double[dt.Rows.Count];
            int      i    = 0;

            foreach (DataRow row in dt.Rows)
            {
                string valStr = row[dc] as string;

                // All values are parsed before the column is added, so a single failure leaves the
                // table unchanged.
                if (!DxRealFormatter.StringToDouble(valStr, ref vals[i++]))
                {
                    return dc;
                }
            }

            // The caller must remove this column afterwards; SortDataTable does so when the
            // returned column differs from dc.
            DataColumn temp = dt.Columns.Add("AcDx_temp_sort_column", System.Type.GetType("System.Double"));

            i = 0;

            foreach (DataRow row in dt.Rows)
            {
                double val   = vals[i++];
                row[temp] = val;
            }

            return temp;
        }

        /// <summary>
        /// Resets the outputs to an empty name and ascending order, then strips a trailing " DESC"
        /// (order -1) or " ASC", then surrounding spaces and brackets. The suffixes match
        /// case-sensitively, with a leading space. For example, "[Block Name] DESC" gives "Block
        /// Name" and -1, while "Count asc" keeps "Count asc" and 1. Returns true only when a name
        /// remains.
        /// </summary>
        protected static bool parseSortExpression(string sortExpression, ref string colName, ref int sortOrder)
        {
            colName   = "";
            sortOrder = 1;


            string  st        = sortExpression;

            if ((null != sortExpression) && (0 != sortExpression.Length))
            {
                if (sortExpression.EndsWith(" DESC"))
                {
                    st          = sortExpression.Substring(0, sortExpression.Length - 5);
                    sortOrder = -1;
                }
                else
                {
                    sortOrder = 1;
                    if (sortExpression.EndsWith(" ASC"))
                    {
                        st      = sortExpression.Substring(0, sortExpression.Length - 4);
                    }
                }

                st = st.Trim();

                if (st.StartsWith("["))
                {
                    // A single leading bracket and a single trailing bracket are removed, each
                    // independently of the other.
                    st = st.Substring(1);
                }

                if (st.EndsWith("]"))
                {
                    st = st.Substring(0, st.Length - 1);
                }

                string colNameTrimed = st.Trim();
                colName            = colNameTrimed;

                return (colNameTrimed.Length > 0);
            }
            else
            {
                return false;
            }


        }
        #endregion

        #region Properties
        /// <summary>
        /// Takes effect only at the next Update; changing it later leaves existing items as they
        /// are.
        /// </summary>
        public virtual IHashCodeProvider RowHasher
        {
            set
            {
                m_rowHasher = value;
            }
            get
            {
                return m_rowHasher;
            }
        }
        public virtual DxDataReportItem[] Items
        {
            get
            {
                // Returns a fresh array copy, so replacing its entries does not change the
                // report's list; m_items must exist, so Update must have run.
                DxDataReportItem[] items = new DxDataReportItem[m_items.Count];

                m_items.CopyTo(items);

                return items;
            }
        }
        /// <summary>
        /// Returns m_columns itself; ValueFilter changes made on its columns are read by
        /// InitializeSelections and the table builders.
        /// </summary>
        public virtual IDxColumns Columns
        {
            get
            {
                return m_columns;
            }
        }

        #endregion
    }
}
