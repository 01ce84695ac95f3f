/*
 * Builds a report over extracted data. An ordered list of column descriptors, also exposed through
 * the IList members, is matched by global name to the columns of a raw DataTable. A TypeDataView
 * over that table holds the row filter and the sort. PopulateDxReport loads the rows and then
 * reapplies formula columns, the collapsing of identical rows, external links and footer
 * subtotals; CreateTable projects the visible columns and the view's rows into a new table.
 * Editing methods run between BeginDataTablePersistentOperation and
 * EndDataTablePersistentOperation, which undo and then redo the collapse and the footers; a nested
 * Begin returns false, so only the outermost caller ends the operation. The descriptor tables are
 * static and shared by all instances.
 */
namespace EvnoTec.ZaldeLix.DataExtraction
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Data;
  using System.Text.RegularExpressions;

  /// <summary>
  /// 生成报表的类
  /// </summary>
  [Serializable]
  public partial class DxReport : IDxReport, IList<IDxColumn2>, ICollection<IDxColumn2>, IEnumerable<IDxColumn2>, IEnumerable, System.Runtime.Serialization.ISerializable
  {
    /// <summary>
    /// Sort expression given to ReportView through SortSpecification. UpdateSortString edits it as
    /// comma-separated "name ASC" or "name DESC" entries, and AutoSortReport sorts the view
    /// directly only while it is empty.
    /// </summary>
    private string m_strSort;
    /// <summary>
    /// Combined row filter: IntegrateFilters joins the non-empty per-column filters with " AND ".
    /// </summary>
    private string m_strFilter;
    /// <summary>
    /// Only read back from serialization and returned by Checksum; nothing here computes it.
    /// </summary>
    private int m_nCheckSum;
    private bool m_bMultiSorted;
    /// <summary>
    /// True while identical rows are collapsed. AggregateIdenticalRows sets it,
    /// UnAggregateIdenticalRows clears it, and Begin and End read it to decide whether to undo or
    /// redo the collapse. Each constructor starts it at true.
    /// </summary>
    private bool m_bInAggregateMode;
    private bool m_bGroupMatchingRows;
    /// <summary>
    /// Column descriptors in display order. The indexes used by the indexer, by IndexOf and by the
    /// index-based methods are positions in this list, and each entry's GlobalName names a column
    /// of the raw table.
    /// </summary>
    private List<IDxColumn2> m_ColLists;
    /// <summary>
    /// One entry per applied external link, oldest first. Each entry holds a copy of the report
    /// taken just before its link was made, which RemovePreviousLink uses to restore the data.
    /// </summary>
    private List<MergeSetting> m_MergeSettingList;
    /// <summary>
    /// Data types of the raw columns in column-list order, filled by GetObjectData. RawReportData
    /// applies them when it rebuilds columns, and only if their count equals the column count.
    /// </summary>
    private List<Type> m_colTypes;
    /// <summary>
    /// Maps an original raw column name that ValidateColumnNames rejected to the generated
    /// "GlobalNameN" name its column was renamed to. It is exposed as GlobalNameColumnNamePair.
    /// </summary>
    private Hashtable m_invalidColumnNames;
    /// <summary>
    /// Last table built by CreateTable; it is the one piece of row data that is serialized.
    /// </summary>
    private System.Data.DataTable m_finalTable;
    [NonSerialized]
    private Hashtable m_tblFooter;
    [NonSerialized]
    private bool m_bPersistOpBegined;
    [NonSerialized]
    private System.Data.DataTable m_rawReportTable;
    [NonSerialized]
    private TypeDataView m_rawReportView;
    [NonSerialized]
    private static List<IDxTypeDescriptor> m_selectedTypeAndProperties = new List<IDxTypeDescriptor>();
    [NonSerialized]
    private static Dictionary<string, IDxPropertyDescriptor> m_propNameDescriptor = new Dictionary<string, IDxPropertyDescriptor>();
    [NonSerialized]
    private Dictionary<string, string> m_objectDisplayPair;
    [NonSerialized]
    private static char[] m_arInvalidChars = "<>/\":;?*|='".ToCharArray();
    [NonSerialized]
    private string m_strAddForParse = "\n";
    [NonSerialized]
    private string m_strPatternGroupName = "1";

    /// <summary>
    /// DxReport 的构造函数-根据拓展数据来构建
    /// </summary>
    /// <param name="extractedData">从图形中提取的数据</param>
    /// <param name="selectedTypesAndProperties">拓展的数据列</param>
    public DxReport(System.Data.DataTable extractedData, List<IDxTypeDescriptor> selectedTypesAndProperties)
    {
      // InitDxReport throws ArgumentNullException for either null argument, then builds the raw
      // table, the columns and the rows.
      this.m_strSort = "";
      this.m_strFilter = "";
      this.m_bInAggregateMode = true;
      this.m_colTypes = new List<Type>();
      this.m_invalidColumnNames = new Hashtable();
      this.m_objectDisplayPair = new Dictionary<string, string>();
      this.InitDxReport(extractedData, selectedTypesAndProperties);
    }

    /// <summary>
    /// 无参构造函数
    /// </summary>
    public DxReport()
    {
      // Leaves the column list, raw table and view null: Count is 0 and RawReportData returns null
      // until the report is populated. CreateCopy builds on this state.
      string strEmpty = "";
      this.m_strSort = strEmpty;
      this.m_strFilter = strEmpty;
      this.m_bInAggregateMode = true;
      this.m_colTypes = new List<Type>();
      this.m_invalidColumnNames = new Hashtable();
      this.m_objectDisplayPair = new Dictionary<string, string>();
    }

    /// <summary>
    /// 在序列化处创建此类所必须的构造函数
    /// </summary>
    /// <param name="info">序列化的数据</param>
    /// <param name="context">序列化环境</param>
    protected DxReport(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
      // The same defaults as in the other constructors are set first; the values read from info
      // then replace them.
      this.m_strSort = "";
      this.m_strFilter = "";
      this.m_bInAggregateMode = true;
      this.m_colTypes = new List<Type>();
      this.m_invalidColumnNames = new Hashtable();
      this.m_objectDisplayPair = new Dictionary<string, string>();
      this.m_strSort = SerializationUtil.GetString("strSort", info);
      this.m_strFilter = SerializationUtil.GetString("strFilter", info);
      this.m_nCheckSum = SerializationUtil.GetInt32("nCheckSum", info);
      this.m_bGroupMatchingRows = SerializationUtil.GetBoolean("bGroupMatchingRows", info);
      List<IDxColumn2> list = SerializationUtil.GetColumnList("ColLists", info);
      this.m_ColLists = list;
      if (list != null)
      {
        // Columns read back are hooked to this report's combine-mode handlers, as CreateDxColumn2
        // does for new columns. A mode change on them is then vetted by CanCombineSum and
        // collapses the rows here again.
        foreach (IDxColumn2 item in list)
        {
          DxColumn2 column = item as DxColumn2;
          if (column != null)
          {
            column.CombineModeChanged += new CombineModeChangedEventHandler(this.CmChanged_EventHandler);
            column.CombineModeChanging += new CombineModeChangingEventHandler(this.CmChanging_EventHandler);
          }
        }
      }

      this.m_bMultiSorted = SerializationUtil.GetBoolean("bMultiSorted", info);
      this.m_bInAggregateMode = SerializationUtil.GetBoolean("bInAggregateMode", info);
      this.m_MergeSettingList = SerializationUtil.GetMergeSettingList("MergeSettingList", info);
      this.m_colTypes = SerializationUtil.GetTypeList("ColumnDataTypes", info);
      this.m_invalidColumnNames = SerializationUtil.GetHashtable("tblForInvalidGlobal", info);
      // The raw table and view are not read back; RawReportData rebuilds an empty raw table from
      // the column list and the saved types on first access.
      this.m_finalTable = SerializationUtil.GetDataTable("reportTable", info);
    }

    /// <summary>
    /// 复制当前对象
    /// </summary>
    /// <returns>复制出来的对象</returns>
    protected DxReport CreateCopy()
    {
      // Begin takes the footers off and, in aggregate mode, rejects pending changes, so the raw
      // table copied below holds the uncollapsed rows. The End at the bottom collapses this report
      // again.
      bool bBegined = this.BeginDataTablePersistentOperation();
      DxReport copy = new DxReport();
      copy.m_strSort = this.m_strSort;
      copy.m_strFilter = this.m_strFilter;
      copy.m_nCheckSum = this.m_nCheckSum;
      copy.m_bGroupMatchingRows = this.m_bGroupMatchingRows;
      copy.m_bInAggregateMode = this.m_bInAggregateMode;
      Hashtable footer = this.m_tblFooter;
      if (footer != null)
      {
        copy.m_tblFooter = (Hashtable)footer.Clone();
      }

      // Read after Begin has run, so the copy receives true whether or not this call opened the
      // operation.
      copy.m_bPersistOpBegined = this.m_bPersistOpBegined;
      copy.m_bMultiSorted = this.m_bMultiSorted;
      // The copy carries no external links and no merge snapshots.
      copy.m_MergeSettingList = null;
      if (this.RawReportData != null)
      {
        // DataTable.Copy duplicates the schema, the rows and their row states, so the copy's data
        // does not share rows with this report.
        copy.m_rawReportTable = this.RawReportData.Copy();
      }

      System.Data.DataTable rawTable = copy.m_rawReportTable;
      if (rawTable != null)
      {
        // The copy gets its own view, owned by the copy.
        copy.m_rawReportView = new TypeDataView(rawTable, this);
      }
      else
      {
        copy.m_rawReportView = null;
      }

      System.Data.DataTable finalTable = this.m_finalTable;
      if (finalTable != null)
      {
        copy.m_finalTable = finalTable.Copy();
      }

      copy.m_ColLists = new List<IDxColumn2>();
      // Entries that are not DxColumn2 are left out of the copy. The name-mapping table and the
      // saved column types are not copied; the copy keeps the empty ones its constructor made.
      foreach (IDxColumn2 item in this.m_ColLists)
      {
        DxColumn2 column = item as DxColumn2;
        if (null != column && copy.m_ColLists != null)
        {
          copy.m_ColLists.Add((IDxColumn2)column.CreateCopy());
        }
      }

      if (bBegined)
      {
        this.EndDataTablePersistentOperation();
      }

      return copy;
    }

    /// <summary>
    /// 添加一列
    /// </summary>
    /// <param name="value">新添加的列</param>
    public virtual void Add(IDxColumn2 value)
    {
      // Columns are not added through IList. They come from PopulateDxReport, InsertFormulaCol and
      // MergeTable, which also create the matching raw columns.
      throw new System.InvalidOperationException();
    }

    /// <summary>
    /// 添加过滤器
    /// </summary>
    /// <param name="nColIndex">添加过滤器的列</param>
    /// <param name="strFilter">过滤器内容</param>
    /// <returns>布尔值表示是否添加成功</returns>
    public bool AddFilter(int nColIndex, string strFilter)
    {
      // The index is checked before the filter, and an empty filter counts as missing;
      // RemoveFilter is the way to clear one.
      if (nColIndex < 0 || nColIndex >= this.Count)
      {
        throw new System.ArgumentException();
      }

      if (null == strFilter || 0 == strFilter.Length)
      {
        throw new System.ArgumentNullException();
      }

      bool bBegined = this.BeginDataTablePersistentOperation();
      DxColumn2 column = this[nColIndex] as DxColumn2;
      if (null == column || null == this.ReportView)
      {
        if (bBegined)
        {
          this.EndDataTablePersistentOperation();
        }

        return false;
      }

      // The previous values are kept so that a rejected expression leaves the column, the combined
      // filter and the view as they were.
      string oldColFilter = column.Filter;
      string oldRowFilter = this.ReportView.RowFilter;
      string oldFilter = this.m_strFilter;
      column.Filter = strFilter;
      bool bResult = true;
      try
      {
        // IntegrateFilters assigns the view's RowFilter itself, so a bad expression already throws
        // there. Example: "[Layer] = '0'" on one column plus "[Len] > 5" on this one gives
        // "[Layer] = '0' AND [Len] > 5".
        this.IntegrateFilters();
        this.ReportView.RowFilter = this.m_strFilter;
      }
      catch (System.Data.InvalidExpressionException)
      {
        // Syntax and evaluation errors derive from InvalidExpressionException and are caught here;
        // the previous filters are restored and false is returned.
        this.ReportView.RowFilter = oldRowFilter;
        this.m_strFilter = oldFilter;
        column.Filter = oldColFilter;
        bResult = false;
      }

      if (bBegined)
      {
        this.EndDataTablePersistentOperation();
      }

      return bResult;
    }

    /// <summary>
    /// 添加页脚信息
    /// </summary>
    /// <param name="nColIndex">要添加页脚信息的列</param>
    /// <param name="mode">添加信息的方式</param>
    public void AddFooter(int nColIndex, DxSubTotalMode mode)
    {
      // Totals are taken over the rows visible through ReportView, so the row filter applies.
      // Empty cells and detached rows are skipped, and each remaining value must convert to
      // double.
      if (nColIndex < 0 || nColIndex >= this.Count)
      {
        throw new System.ArgumentException();
      }

      string globalName = this[nColIndex].GlobalName;
      // The total is converted back to this type at the end. Example: an Average of 2 and 3 in an
      // int column is 2.5, which Convert.ChangeType rounds to even, giving 2.
      Type columnType = this.RawReportData.Columns[globalName].DataType;
      object footerValue;
      switch (mode)
      {
        case DxSubTotalMode.Sum:
          {
            double sum = 0d;
            foreach (System.Data.DataRowView rowView in this.ReportView)
            {
              // A footer row already added for another column has an empty cell in this column, so
              // it is skipped as well.
              if (rowView[globalName] != null && rowView[globalName].ToString().Length > 0 && rowView.Row.RowState != DataRowState.Detached)
              {
                // Example: cells 3, empty and 4.5 give a sum of 7.5.
                sum = (double)System.Convert.ChangeType(rowView[globalName], typeof(double)) + sum;
              }
            }

            footerValue = sum;
            break;
          }

        case DxSubTotalMode.Average:
          {
            int count = 0;
            double sum = 0d;
            foreach (System.Data.DataRowView rowView in this.ReportView)
            {
              if (rowView[globalName] != null && rowView[globalName].ToString().Length > 0 && rowView.Row.RowState != DataRowState.Detached)
              {
                sum = (double)System.Convert.ChangeType(rowView[globalName], typeof(double)) + sum;
                count = count + 1;
              }
            }

            // With no usable values the average falls back to the sum, which is 0.
            if (count == 0)
            {
              footerValue = sum;
            }
            else
            {
              footerValue = sum / count;
            }

            break;
          }

        case DxSubTotalMode.Max:
          {
            double max = double.MinValue;
            bool bFound = false;
            foreach (System.Data.DataRowView rowView in this.ReportView)
            {
              if (rowView[globalName] != null && rowView[globalName].ToString().Length > 0 && rowView.Row.RowState != DataRowState.Detached)
              {
                bFound = true;
                double value = (double)System.Convert.ChangeType(rowView[globalName], typeof(double));
                if (max < value)
                {
                  max = value;
                }
              }
            }

            // With no usable values the footer shows 0 instead of double.MinValue; Min below does
            // the same.
            if (!bFound)
            {
              max = 0d;
            }

            footerValue = max;
            break;
          }

        case DxSubTotalMode.Min:
          {
            bool bFound = false;
            double min = double.MaxValue;
            foreach (System.Data.DataRowView rowView in this.ReportView)
            {
              if (rowView[globalName] != null && rowView[globalName].ToString().Length > 0 && rowView.Row.RowState != DataRowState.Detached)
              {
                bFound = true;
                double value = (double)System.Convert.ChangeType(rowView[globalName], typeof(double));
                if (min > value)
                {
                  min = value;
                }
              }
            }

            if (!bFound)
            {
              min = 0d;
            }

            footerValue = min;
            break;
          }

        default:
          throw new System.ArgumentException();
      }

      System.Data.DataRowView footerRow;
      // HasSubTotalRow reads the columns' SubTotalMode, and this column's mode is set only at the
      // end. So the first footer adds a new view row, and later footers reuse the view's last row.
      if (!this.HasSubTotalRow)
      {
        this.ReportView.AllowNew = true;
        footerRow = this.ReportView.AddNew();
      }
      else
      {
        footerRow = this.ReportView[this.ReportView.Count - 1] as System.Data.DataRowView;
      }

      footerRow.BeginEdit();
      footerRow[globalName] = System.Convert.ChangeType(footerValue, columnType);
      this[nColIndex].SubTotalMode = mode;
    }

    /// <summary>
    /// 聚合相同的行
    /// </summary>
    public void AggregateIdenticalRows()
    {
      // Without a count column nothing is collapsed, and the mode flag is left as it is.
      if (this.GetCountColIndex() == -1)
      {
        return;
      }

      // A report that is already collapsed is expanded first, so grouping starts from the full set
      // of rows.
      if (this.m_bInAggregateMode)
      {
        this.UnAggregateIdenticalRows();
      }

      // Footers are taken off so the footer row is neither grouped nor summed; they are restored
      // at the end.
      Hashtable footers = this.RemoveAllColumnsFooter();
      if (null == this.RawReportData)
      {
        return;
      }

      // Commits the current values first. The counts that HandleIdenticalRows then writes are
      // committed by the next AcceptChanges, while the deletions and sums that follow stay
      // pending, so RejectChanges in UnAggregateIdenticalRows or in Begin restores the removed
      // rows and their own values.
      this.RawReportData.AcceptChanges();
      List<int> removeList = new List<int>();
      Dictionary<string, Hashtable> sumDict = new Dictionary<string, Hashtable>();
      this.HandleIdenticalRows(removeList, sumDict);
      this.RawReportData.AcceptChanges();
      // Rows are deleted from the highest index down. Delete on a committed row only marks it
      // Deleted, so the kept first row of each group stays at its index and the loop below can
      // still read it.
      removeList.Sort();
      removeList.Reverse();
      foreach (int rowIndex in removeList)
      {
        if (null != this.RawReportData.Rows[rowIndex])
        {
          this.RawReportData.Rows[rowIndex].Delete();
        }
      }

      // Each row left is the first of its group. sumDict has an entry for every hash, empty for
      // single-row groups, so those rows keep their values.
      for (int i = 0; i < this.RawReportData.Rows.Count; i++)
      {
        System.Data.DataRow row = this.RawReportData.Rows[i];
        if (null != row && (row.RowState & DataRowState.Deleted) == 0)
        {
          string hash = this.GetRowHashCode(row);
          // The key comes from the same GetRowHashCode that HandleIdenticalRows used, so it is
          // present.
          Hashtable sums = sumDict[hash];
          if (sums != null)
          {
            foreach (string colName in sums.Keys)
            {
              try
              {
                // A sum that does not convert to the column type leaves the cell unchanged.
                // Example: two rows with Len 2.5 and 3.5 in a Sum column leave one row with Len 6
                // and a count of 2.
                row[colName] = System.Convert.ChangeType(sums[colName], this.RawReportData.Columns[colName].DataType);
              }
              catch (System.Exception)
              {
              }
            }
          }
        }
      }

      // Formulas over the count column were refreshed inside HandleIdenticalRows; formulas that
      // read a summed column are refreshed here, after the sums are written.
      this.UpdateFormualColsWithSummedCol();
      this.m_bInAggregateMode = true;
      this.RefreshAllFooters(footers);
    }

    /// <summary>
    /// 检测数据类型是否可以计算
    /// </summary>
    /// <param name="t">数据类型</param>
    /// <returns>是否合法</returns>
    public bool CanCalculate(Type t)
    {
      // Accepts primitive types other than IntPtr and bool, so char passes, while decimal, which
      // is not primitive, fails. The string test cannot match, since string is not a primitive
      // type.
      if (t != null && t.IsPrimitive)
      {
        return !(typeof(string) == t) && !(typeof(IntPtr) == t) && !(typeof(bool) == t);
      }

      return false;
    }

    /// <summary>
    /// 检测列是否可以求和
    /// </summary>
    /// <param name="strGlobalColName">列名</param>
    /// <returns>布尔值是否可以求和</returns>
    public bool CanCombineSum(string strGlobalColName)
    {
      int nColIndex = this.IndexOf(strGlobalColName);
      return this.CanCombineSum(nColIndex);
    }

    /// <summary>
    /// 检测列是否可以求和
    /// </summary>
    /// <param name="nColIndex">列的下标序号</param>
    /// <returns>布尔值是否可以求和</returns>
    public bool CanCombineSum(int nColIndex)
    {
      // Only columns whose raw type GetAcadDataType maps to Long or Double qualify, so Int64 and
      // decimal columns, which map to Unknown, do not. The count column and link keys are
      // excluded. The string overload passes -1 for an unknown name, which ends in the
      // ArgumentException.
      if (nColIndex >= 0 && nColIndex <= this.Count - 1)
      {
        EvnoTec.ZaldeLix.DatabaseServices.DataType dataType = this.GetAcadDataType(this.RawReportData.Columns[this[nColIndex].GlobalName].DataType);
        if (dataType == EvnoTec.ZaldeLix.DatabaseServices.DataType.Long || dataType == EvnoTec.ZaldeLix.DatabaseServices.DataType.Double)
        {
          if (!this.IsCountCol(nColIndex) && !this.IsExternalKeyCol(nColIndex))
          {
            return true;
          }
        }

        return false;
      }

      throw new System.ArgumentException();
    }

    /// <summary>
    /// 改变列显示顺序
    /// </summary>
    /// <param name="list">列名称</param>
    public void ChangeColumnPos(List<string> list)
    {
      // The list must name every column. Each name is moved in turn to the next position, so the
      // list order becomes the column order. Only the counts are compared, and a name that is not
      // found makes the indexer throw.
      if (null == list)
      {
        return;
      }

      List<IDxColumn2> colLists = this.m_ColLists;
      if (null == colLists || list.Count != colLists.Count)
      {
        return;
      }

      int nPos = 0;
      foreach (string globalName in list)
      {
        int nIndex = this.IndexOf(globalName);
        IDxColumn2 column = this[nIndex];
        this.m_ColLists.Remove(column);
        this.m_ColLists.Insert(nPos, column);
        nPos = nPos + 1;
      }
    }

    /// <summary>
    /// 清空
    /// </summary>
    public virtual void Clear()
    {
      // Only the descriptor list is emptied; the raw table keeps its columns and rows.
      if (this.m_ColLists == null)
      {
        return;
      }

      this.m_ColLists.Clear();
    }

    /// <summary>
    /// 检测是否包含
    /// </summary>
    /// <param name="value">需要检测的列</param>
    /// <returns>布尔值是否包含</returns>
    public virtual bool Contains(IDxColumn2 value)
    {
      if (null == this.m_ColLists)
      {
        return false;
      }

      return this.m_ColLists.Contains(value);
    }

    /// <summary>
    /// 把当前对象复制到列表
    /// </summary>
    /// <param name="array">目标数组</param>
    /// <param name="arrayindex">目标起始下标</param>
    public virtual void CopyTo(IDxColumn2[] array, int arrayindex)
    {
      if (null != this.m_ColLists)
      {
        this.m_ColLists.CopyTo(array, arrayindex);
      }
    }

    /// <summary>
    /// 创建表格
    /// </summary>
    /// <returns>创建好的表格</returns>
    public System.Data.DataTable CreateAcDbTable()
    {
      // Builds the report table with CreateTable, then renames its columns after their captions,
      // made unique.
      System.Data.DataTable table = this.CreateTable();
      if (table == null)
      {
        return table;
      }

      List<string> usedNames = new List<string>();
      List<string> newNames = new List<string>();
      Random random = new Random();
      foreach (System.Data.DataColumn column in table.Columns)
      {
        usedNames.Add(column.ColumnName);
        usedNames.Add(column.Caption);
      }

      // Each column first takes a random number that is not used as any name or caption. This
      // frees the original names so that the captions below can take them.
      foreach (System.Data.DataColumn column in table.Columns)
      {
        string name = random.Next().ToString();
        while (usedNames.Contains(name) || newNames.Contains(name))
        {
          name = random.Next().ToString();
        }

        column.ColumnName = name;
        newNames.Add(name);
      }

      foreach (System.Data.DataColumn column in table.Columns)
      {
        // Example: two columns captioned "X" become "X" and "X1". If "X1" were already taken, the
        // second would try "X12", because each counter is appended to the text built so far.
        // Columns with an empty caption keep their random name.
        if (column.Caption != null && string.Empty != column.Caption)
        {
          int nIndex = table.Columns.IndexOf(column.Caption);
          int nSuffix = 1;
          while (nIndex >= 0)
          {
            column.Caption = column.Caption + nSuffix.ToString();
            nIndex = table.Columns.IndexOf(column.Caption);
            nSuffix = nSuffix + 1;
          }

          column.ColumnName = column.Caption;
        }
      }

      return table;
    }

    /// <summary>
    /// 根据原始表格，再生报表
    /// </summary>
    /// <param name="rawTable">原始表格</param>
    /// <param name="selectedTypesAndProperties">设置的列的类型，及属性</param>
    /// <returns>报表</returns>
    public virtual System.Data.DataTable CreateReport(System.Data.DataTable rawTable, List<IDxTypeDescriptor> selectedTypesAndProperties)
    {
      // Rebuilds from new raw data. InitDxReport replaces the static descriptor tables and
      // repopulates the rows while keeping the column setup. Display names and the view's filter
      // and sort are then reapplied, AutoSortReport fills in a sort only if none is set, and the
      // footers are taken off and added back so their totals cover the new rows.
      this.InitDxReport(rawTable, selectedTypesAndProperties);
      this.UpdateDxReport(this.m_objectDisplayPair, null);
      this.ReportView.RowFilter = this.FilterExpression;
      this.ReportView.Sort = this.SortSpecification;
      this.AutoSortReport();
      Hashtable footers = this.RemoveAllColumnsFooter();
      this.RefreshAllFooters(footers);
      return this.CreateTable();
    }

    /// <summary>
    /// 直接创建报表
    /// </summary>
    /// <returns>创建成功的报表</returns>
    public System.Data.DataTable CreateTable()
    {
      // Returns null when there is no raw table or view; otherwise m_finalTable is replaced on
      // each call.
      if (null == this.RawReportData)
      {
        return null;
      }

      System.Data.DataTable finalTable = new System.Data.DataTable();
      this.m_finalTable = finalTable;
      if (null == finalTable || null == this.ReportView)
      {
        return null;
      }

      // Resort brings the view order up to date, since a persistent operation may have turned
      // automatic resorting off.
      this.ReportView.Resort();
      foreach (IDxColumn2 column in this)
      {
        // Only visible columns are output, in column-list order. Each keeps the raw column's name,
        // takes the display name as its caption, and becomes a string column when a format is set,
        // so it can hold formatted text.
        if ((column.Flags & DxColumnFlags.InternalUse) == 0 && (column.Flags & DxColumnFlags.Hidden) == 0)
        {
          System.Data.DataColumn rawColumn = this.RawReportData.Columns[column.GlobalName];
          System.Data.DataColumn newColumn = this.m_finalTable.Columns.Add(rawColumn.ColumnName, rawColumn.DataType);
          newColumn.Caption = column.DisplayName;
          if (DxUtil.IsStringValid(column.FormatInfo.Format))
          {
            newColumn.DataType = typeof(string);
          }
        }
      }

      // Rows come in view order, so the row filter applies; rows marked deleted by the collapse
      // are skipped.
      foreach (System.Data.DataRowView rowView in this.ReportView)
      {
        if (rowView != null && rowView.Row != null && rowView.Row.RowState != DataRowState.Deleted)
        {
          System.Data.DataRow newRow = this.m_finalTable.NewRow();
          if (null == newRow)
          {
            continue;
          }

          foreach (System.Data.DataColumn column in this.m_finalTable.Columns)
          {
            // Final columns are named by global name, so IndexOf finds the descriptor that holds
            // the format.
            int nIndex = this.IndexOf(column.ColumnName);
            FormatInfo formatInfo = this[nIndex].FormatInfo;
            if (!(formatInfo.Format == null) && formatInfo.Format.Length != 0)
            {
              try
              {
                object value = rowView.Row[column.ColumnName];
                if (value != null && value != System.DBNull.Value)
                {
                  // When ApplyFormat fails, for example on text that will not convert to a number,
                  // the cell is left DBNull.
                  newRow[column.ColumnName] = ApplyFormat(value, formatInfo);
                }
                else
                {
                  newRow[column.ColumnName] = System.DBNull.Value;
                }
              }
              catch (System.Exception)
              {
                newRow[column.ColumnName] = System.DBNull.Value;
              }
            }
            else
            {
              newRow[column.ColumnName] = rowView.Row[column.ColumnName];
            }
          }

          this.m_finalTable.Rows.Add(newRow);
        }
      }

      // Committing leaves the rows Unchanged for consumers of ReportTable.
      this.m_finalTable.AcceptChanges();
      return this.m_finalTable;
    }

    /// <summary>
    /// 编辑公式列
    /// </summary>
    /// <param name="nColIndex">列号</param>
    /// <param name="strColName">列名</param>
    /// <param name="strExpression">表达式</param>
    /// <param name="strDisplayedExpression">显示的表达式</param>
    public void EditFormulaCol(int nColIndex, string strColName, string strExpression, string strDisplayedExpression)
    {
      // The new formula is evaluated inside a persistent operation: Begin expands collapsed rows
      // so each row gets its own result, and End collapses them again.
      if (nColIndex >= 0 && nColIndex < this.Count)
      {
        bool bBegined = this.BeginDataTablePersistentOperation();
        DxColumn2 column = this[nColIndex] as DxColumn2;
        if (null != column)
        {
          string globalName = column.GlobalName;
          column.DisplayName = strColName;
          column.Formula = strExpression;
          column.DisplayedFormula = strDisplayedExpression;
          this.EvaluateFormulaCol(globalName);
          if (bBegined)
          {
            this.EndDataTablePersistentOperation();
          }
        }

        return;
      }

      throw new System.ArgumentException();
    }

    /// <summary>
    /// 获取列的显示名称
    /// </summary>
    /// <param name="strName">全局名称</param>
    /// <returns>列的显示名称</returns>
    public string GetColDispName(string strName)
    {
      return this.GetColDispNameFor(strName, "");
    }

    /// <summary>
    /// 获取列的显示名称
    /// </summary>
    /// <param name="strName">查询的列名</param>
    /// <param name="strColumnFor">获取列的列名</param>
    /// <returns>列的显示名称</returns>
    public string GetColDispNameFor(string strName, string strColumnFor)
    {
      // Returns strName if no other column uses it as a display name; otherwise 2, 3 and so on are
      // appended until a free name is found. The column whose global name equals strColumnFor is
      // ignored, so a column can keep its own name. The comparison is case-sensitive. Example:
      // "Len" held by another column and "Len2" free gives "Len2".
      string name = strName;
      int nSuffix = 2;
      while (true)
      {
        bool bFound = false;
        foreach (IDxColumn2 column in this)
        {
          if (string.Compare(column.DisplayName, name, false) == 0 && string.Compare(column.GlobalName, strColumnFor, false) != 0)
          {
            bFound = true;
            break;
          }
        }

        if (!bFound)
        {
          return name;
        }

        name = strName + nSuffix.ToString();
        nSuffix = nSuffix + 1;
      }
    }

    /// <summary>
    /// 获取数目列
    /// </summary>
    /// <returns>数目列的列号，若未找到返回-1</returns>
    public int GetCountColIndex()
    {
      // Returns the first column flagged Count; -1 tells callers that rows cannot be counted or
      // collapsed.
      int nIndex = 0;
      foreach (IDxColumn2 column in this)
      {
        if ((column.Flags & DxColumnFlags.Count) != 0)
        {
          return nIndex;
        }

        nIndex = nIndex + 1;
      }

      return -1;
    }

    /// <summary>
    /// 获取显示的列名
    /// </summary>
    /// <returns>显示的列名</returns>
    public System.Collections.ObjectModel.Collection<string> GetDisplayingFieldsDispName()
    {
      // Lists the same columns, in the same order, that CreateTable puts in the final table.
      System.Collections.ObjectModel.Collection<string> names = new System.Collections.ObjectModel.Collection<string>();
      foreach (IDxColumn2 column in this)
      {
        string name = column.DisplayName;
        if ((column.Flags & DxColumnFlags.InternalUse) == 0 && (column.Flags & DxColumnFlags.Hidden) == 0)
        {
          names.Add(name);
        }
      }

      return names;
    }

    /// <summary>
    /// 获取显示的列的全局名称
    /// </summary>
    /// <returns>显示的列的全局名称</returns>
    public System.Collections.ObjectModel.Collection<string> GetDisplayingFieldsGlobalName()
    {
      // Global-name counterpart of GetDisplayingFieldsDispName; these names are the final table's
      // column names.
      System.Collections.ObjectModel.Collection<string> names = new System.Collections.ObjectModel.Collection<string>();
      foreach (IDxColumn2 column in this)
      {
        string name = column.GlobalName;
        if ((column.Flags & DxColumnFlags.InternalUse) == 0 && (column.Flags & DxColumnFlags.Hidden) == 0)
        {
          names.Add(name);
        }
      }

      return names;
    }

    /// <summary>
    /// 获取枚举器
    /// </summary>
    /// <returns>枚举器</returns>
    public virtual IEnumerator<IDxColumn2> GetEnumeratorOverride()
    {
      // An empty enumerator stands in when no column list exists yet.
      if (null == this.m_ColLists)
      {
        return new List<IDxColumn2>().GetEnumerator();
      }

      return this.m_ColLists.GetEnumerator();
    }

    /// <summary>
    /// 获取枚举器
    /// </summary>
    /// <returns>枚举器</returns>
    IEnumerator<IDxColumn2> IEnumerable<IDxColumn2>.GetEnumerator()
    {
      return this.GetEnumeratorOverride();
    }

    /// <summary>
    /// 获取枚举器
    /// </summary>
    /// <returns>枚举器</returns>
    public virtual IEnumerator GetEnumerator()
    {
      // A foreach over this binds to this public method, so loops in this class walk m_ColLists
      // directly. Adding or removing columns inside such a loop makes the list enumerator throw,
      // which is why removals gather names first.
      if (null == this.m_ColLists)
      {
        return new List<IDxColumn2>().GetEnumerator();
      }

      return this.m_ColLists.GetEnumerator();
    }

    /// <summary>
    /// 根据单位生成表达式字符串
    /// </summary>
    /// <param name="objval">要转换的值</param>
    /// <param name="unit">单位</param>
    /// <param name="strExp">生成的表达式字符串</param>
    /// <returns>是否生成成功</returns>
    public bool GetExpString(object objval, EvnoTec.ZaldeLix.DatabaseServices.UnitType unit, out string strExp)
    {
      // Returns an expression with quote marks only for a boxed double in a Distance, Area or
      // Volume column, and only when the working database's Lunits is 3 or 4. Otherwise it returns
      // false, and the caller writes the plain invariant number. Example: an area of 2.5 gives
      // (2.5"*1") and a volume of 2.5 gives (2.5"*1"*1"); EvaluateFormulaCol strips the quote
      // marks before computing.
      strExp = null;
      if (null == objval)
      {
        return false;
      }

      if (!(objval.GetType() == typeof(double)))
      {
        return false;
      }

      switch (unit)
      {
        case EvnoTec.ZaldeLix.DatabaseServices.UnitType.Distance:
        case EvnoTec.ZaldeLix.DatabaseServices.UnitType.Area:
        case EvnoTec.ZaldeLix.DatabaseServices.UnitType.Volume:
          {
            int lunits = EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices.WorkingDatabase.Lunits;
            switch (lunits)
            {
              case 3:
              case 4:
                if (unit == EvnoTec.ZaldeLix.DatabaseServices.UnitType.Distance)
                {
                  strExp = string.Format("{0}", objval);
                }
                else if (unit == EvnoTec.ZaldeLix.DatabaseServices.UnitType.Area)
                {
                  strExp = string.Format("({0}\"*{1}\")", objval, 1);
                }
                else if (unit == EvnoTec.ZaldeLix.DatabaseServices.UnitType.Volume)
                {
                  strExp = string.Format("({0}\"*{1}\"*{1}\")", objval, 1);
                }

                return true;
            }

            return false;
          }
      }

      return false;
    }

    /// <summary>
    /// 获取对象类型全局名称列
    /// </summary>
    /// <returns>列索引，找不到返回-1</returns>
    public int GetGlobalNameColIndex()
    {
      // Position of the first column whose global name is the fixed object-type global-name
      // column, or -1 if there is none.
      int nIndex = 0;
      foreach (IDxColumn2 column in this)
      {
        if (column.GlobalName == "AcDxObjectTypeGlobalName")
        {
          return nIndex;
        }

        nIndex = nIndex + 1;
      }

      return -1;
    }

    /// <summary>
    /// 根据原始表格列名获取全局名称
    /// </summary>
    /// <param name="strName">原始列名</param>
    /// <returns>全局名称</returns>
    public string GetGlobalNameFromRawTableColName(string strName)
    {
      // Maps a raw column name to the name its column carries. A renamed name gives its generated
      // "GlobalNameN"; any other name must already be a column's global name, or InvalidInput is
      // thrown. Null input, or a missing mapping table, gives null.
      if (null == strName)
      {
        return null;
      }

      Hashtable invalidNames = this.m_invalidColumnNames;
      if (null == invalidNames)
      {
        return null;
      }

      if (invalidNames.ContainsKey(strName))
      {
        return this.m_invalidColumnNames[strName] as string;
      }

      if (this.IndexOf(strName) < 0)
      {
        throw new EvnoTec.ZaldeLix.Runtime.Exception(EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput);
      }

      return strName;
    }

    /// <summary>
    /// 获取已经隐藏的列
    /// </summary>
    /// <returns>已经隐藏的列</returns>
    public List<IDxColumn2> GetHiddenCols()
    {
      // Returns the columns flagged Hidden; internal columns appear only if they also carry
      // Hidden.
      List<IDxColumn2> hiddenCols = new List<IDxColumn2>();
      foreach (IDxColumn2 column in this)
      {
        if ((column.Flags & DxColumnFlags.Hidden) != 0)
        {
          hiddenCols.Add(column);
        }
      }

      return hiddenCols;
    }

    /// <summary>
    /// 获取非法字符数组
    /// </summary>
    /// <returns>非法字符数组</returns>
    public static char[] GetInvalidCharsForDispName()
    {
      return DxReport.m_arInvalidChars;
    }

    /// <summary>
    /// 获取全匹配的行
    /// </summary>
    /// <param name="ExtractedDt">提取的数据表</param>
    /// <param name="strExtractedKey">提取列名</param>
    /// <param name="strExternalKey">参考列名</param>
    /// <param name="externalRow">外部的行</param>
    /// <param name="bTrimSpace">是否空格处理</param>
    /// <param name="dxcol">当前的列</param>
    /// <returns>匹配的行列表</returns>
    public static System.Data.DataRow[] GetMatchedRows(System.Data.DataTable ExtractedDt, string strExtractedKey, string strExternalKey, System.Data.DataRow externalRow, bool bTrimSpace, DxColumn2 dxcol)
    {
      // Exact key matching is tried first; only when it finds nothing are the extracted keys
      // compared as formatted text.
      System.Data.DataRow[] rows = DxReport.GetMatchedRows(ExtractedDt, strExtractedKey, strExternalKey, externalRow, bTrimSpace);
      if (rows != null && rows.Length != 0)
      {
        return rows;
      }

      return DxReport.GetMatchedRowsWithFormat(ExtractedDt, strExtractedKey, strExternalKey, externalRow, bTrimSpace, dxcol);
    }

    /// <summary>
    /// 获取全匹配的行
    /// </summary>
    /// <param name="ExtractedDt">提取的数据表</param>
    /// <param name="strExtractedKey">提取列名</param>
    /// <param name="strExternalKey">参考列名</param>
    /// <param name="externalRow">外部的行</param>
    /// <param name="bTrimSpace">是否空格处理</param>
    /// <returns>匹配到的行</returns>
    public static System.Data.DataRow[] GetMatchedRows(System.Data.DataTable ExtractedDt, string strExtractedKey, string strExternalKey, System.Data.DataRow externalRow, bool bTrimSpace)
    {
      // Returns the matching rows of ExtractedDt, or null. The key goes into a DataTable.Select
      // expression as a quoted literal with its quotes doubled; for example, it's gives [Key] =
      // 'it''s'.
      if (null == ExtractedDt)
      {
        return null;
      }

      System.Data.DataRow[] rows = null;
      string strFilter = "";
      bool bStringKey = ExtractedDt.Columns[strExtractedKey].DataType == typeof(string);
      object externalValue = externalRow[strExternalKey];
      object convertedValue = null;
      // An empty external key matches nothing.
      if (externalValue == null || System.DBNull.Value == externalValue)
      {
        return rows;
      }

      // For a non-string key, the external value is first converted to the key column's type, so a
      // value that cannot convert, or a failing Select, gives null. Select then compares the
      // quoted text as that type.
      if (!bStringKey)
      {
        try
        {
          convertedValue = System.Convert.ChangeType(externalValue, ExtractedDt.Columns[strExtractedKey].DataType);
          if (null == convertedValue)
          {
            return rows;
          }

          strFilter = string.Format("[{0}] = '{1}'", strExtractedKey, DxReport.EscapeSqlString(convertedValue.ToString()));
          rows = ExtractedDt.Select(strFilter);
          return rows;
        }
        catch (System.Exception)
        {
          return rows;
        }
      }

      strFilter = string.Format("[{0}] = '{1}'", strExtractedKey, DxReport.EscapeSqlString(externalValue.ToString()));
      rows = ExtractedDt.Select(strFilter);
      if (rows == null || rows.Length == 0)
      {
        // For string keys, trimming is a second attempt that trims both the stored value and the
        // external value.
        if (bTrimSpace && bStringKey)
        {
          strFilter = string.Format("trim([{0}]) = '{1}'", strExtractedKey, DxReport.EscapeSqlString(externalValue.ToString().Trim()));
          rows = ExtractedDt.Select(strFilter);
        }
      }

      return rows;
    }

    /// <summary>
    /// 获取名称列的列号
    /// </summary>
    /// <returns>名称列的列号，找不到返回-1</returns>
    public int GetNameColIndex()
    {
      int nIndex = 0;
      foreach (IDxColumn2 column in this)
      {
        if (column.GlobalName == "AcDxObjectTypeName")
        {
          return nIndex;
        }

        nIndex = nIndex + 1;
      }

      return -1;
    }

    /// <summary>
    /// 重载方法-以序列化的方式处理数据
    /// </summary>
    /// <param name="info">序列化的数据</param>
    /// <param name="context">序列化的环境</param>
    public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
      // The keys written here are the ones the serialization constructor reads.
      if (null == info)
      {
        return;
      }

      info.AddValue("strSort", this.m_strSort);
      info.AddValue("strFilter", this.m_strFilter);
      info.AddValue("nCheckSum", this.m_nCheckSum);
      info.AddValue("bGroupMatchingRows", this.m_bGroupMatchingRows);
      info.AddValue("ColLists", this.m_ColLists);
      info.AddValue("bMultiSorted", this.m_bMultiSorted);
      info.AddValue("bInAggregateMode", this.m_bInAggregateMode);
      info.AddValue("MergeSettingList", this.m_MergeSettingList);
      // Column types are recomputed only when the raw table has columns; otherwise the list held
      // since deserialization is written as it is, so a report saved without extracting keeps its
      // types. Columns missing from the raw table are skipped, and a shorter list makes
      // RawReportData leave the rebuilt columns typed as string.
      if (this.HasExtracted())
      {
        List<Type> colTypes = this.m_colTypes;
        if (colTypes != null)
        {
          colTypes.Clear();
          if (this.m_ColLists != null)
          {
            foreach (IDxColumn2 column in this)
            {
              if (this.RawReportData != null && this.RawReportData.Columns[column.GlobalName] != null)
              {
                this.m_colTypes.Add(this.RawReportData.Columns[column.GlobalName].DataType);
              }
            }
          }
        }
      }

      info.AddValue("ColumnDataTypes", this.m_colTypes);
      info.AddValue("tblForInvalidGlobal", this.m_invalidColumnNames);
      info.AddValue("reportTable", this.m_finalTable);
    }

    /// <summary>
    /// 根据全局名称获取原始表格列名
    /// </summary>
    /// <param name="strName">全局名称</param>
    /// <returns>原始表格列名</returns>
    public string GetRawTableColNameFromGlobalName(string strName)
    {
      // Reverse of GetGlobalNameFromRawTableColName. A generated name gives back the original raw
      // name, found by scanning the map; any other name must be a column's global name, or
      // InvalidInput is thrown.
      Hashtable invalidNames = this.m_invalidColumnNames;
      if (invalidNames != null && invalidNames.ContainsValue(strName))
      {
        foreach (object key in this.m_invalidColumnNames.Keys)
        {
          if (this.m_invalidColumnNames[key] as string == strName)
          {
            return key as string;
          }
        }

        throw new EvnoTec.ZaldeLix.Runtime.Exception(EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput);
      }

      if (this.IndexOf(strName) < 0)
      {
        throw new EvnoTec.ZaldeLix.Runtime.Exception(EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput);
      }

      return strName;
    }

    /// <summary>
    /// 是否已经提取了数据
    /// </summary>
    /// <returns>原始表格中是否有列</returns>
    public bool HasExtracted()
    {
      System.Data.DataTable rawTable = this.m_rawReportTable;
      return rawTable != null && rawTable.Columns.Count != 0;
    }

    /// <summary>
    /// 是否设置了过滤器
    /// </summary>
    /// <returns>是否有过滤条件</returns>
    public bool HasFilters()
    {
      string strFilter = this.m_strFilter;
      return strFilter != null && strFilter.Length != 0;
    }

    /// <summary>
    /// 隐藏某列
    /// </summary>
    /// <param name="nColIndex">列号</param>
    public void HideColumn(int nColIndex)
    {
      this.ColumnsVisible(nColIndex, false);
    }

    /// <summary>
    /// 根据全局名称获取列号
    /// </summary>
    /// <param name="strGlobalName">全局名称</param>
    /// <returns>列号，找不到返回-1</returns>
    public int IndexOf(string strGlobalName)
    {
      // Case-sensitive linear search over the column list. Callers pass the -1 of a missing name
      // on to the index-based overloads, which throw ArgumentException for it.
      for (int i = 0; i < this.Count; i++)
      {
        IDxColumn2 column = this[i];
        if (column != null && 0 == string.Compare(column.GlobalName, strGlobalName, false))
        {
          return i;
        }
      }

      return -1;
    }

    /// <summary>
    /// 获取列的下标
    /// </summary>
    /// <param name="value">列</param>
    /// <returns>下标，找不到返回-1</returns>
    public virtual int IndexOf(IDxColumn2 value)
    {
      if (this.m_ColLists != null)
      {
        return this.m_ColLists.IndexOf(value);
      }

      return -1;
    }

    /// <summary>
    /// 插入一列
    /// </summary>
    /// <param name="index">位置</param>
    /// <param name="value">列</param>
    public virtual void Insert(int index, IDxColumn2 value)
    {
      throw new System.InvalidOperationException();
    }

    /// <summary>
    /// 插入公式列
    /// </summary>
    /// <param name="nColIndex">列号</param>
    /// <param name="strColName">列名</param>
    /// <param name="strExpression">表达式</param>
    /// <param name="strDisplayedExpression">显示的表达式</param>
    public void InsertFormulaCol(int nColIndex, string strColName, string strExpression, string strDisplayedExpression)
    {
      // nColIndex may equal Count, which appends the column.
      if (nColIndex < 0 || nColIndex > this.Count)
      {
        throw new System.ArgumentException();
      }

      bool bBegined = this.BeginDataTablePersistentOperation();
      // Tries Formula_0, Formula_1 and so on, and takes the first one not used as a global name.
      string globalName = this.GetNewFormulaColName();
      DxColumn2 column = this.CreateDxColumn2();
      if (null == column)
      {
        return;
      }

      column.Flags = DxColumnFlags.Formula;
      column.GlobalName = globalName;
      column.DisplayName = strColName;
      column.Formula = strExpression;
      column.DisplayedFormula = strDisplayedExpression;
      // Formula columns hold doubles. SetFormatInfo finds no descriptor for the generated name, so
      // the column gets the "%lu2" format.
      System.Data.DataColumn dataColumn = new System.Data.DataColumn(globalName, typeof(double));
      dataColumn.Caption = strColName;
      if (this.RawReportData != null && this.RawReportData.Columns != null)
      {
        this.RawReportData.Columns.Add(dataColumn);
      }

      this.SetFormatInfo(column, dataColumn);
      if (this.m_ColLists != null)
      {
        // The descriptor is inserted before evaluation because EvaluateFormulaCol finds the column
        // by global name and returns without computing a value if the column is not listed.
        this.m_ColLists.Insert(nColIndex, column);
      }

      this.EvaluateFormulaCol(globalName);
      if (bBegined)
      {
        this.EndDataTablePersistentOperation();
      }
    }

    /// <summary>
    /// 合并各列的过滤条件
    /// </summary>
    public void IntegrateFilters()
    {
      // Joins the non-empty column filters in column order with " AND ". Assigning RowFilter needs
      // a view and throws for an invalid combination.
      this.m_strFilter = "";
      foreach (IDxColumn2 column in this)
      {
        if (column.Filter != null && column.Filter.Length != 0)
        {
          if (this.m_strFilter.Length != 0)
          {
            this.m_strFilter = this.m_strFilter + " AND ";
          }

          this.m_strFilter = this.m_strFilter + column.Filter;
        }
      }

      this.ReportView.RowFilter = this.m_strFilter;
    }

    /// <summary>
    /// 列是否可见
    /// </summary>
    /// <param name="globalName">全局名称</param>
    /// <returns>是否可见</returns>
    public bool IsColumnVisible(string globalName)
    {
      int nColIndex = this.IndexOf(globalName);
      return this.IsColumnVisible(nColIndex);
    }

    /// <summary>
    /// 列是否可见
    /// </summary>
    /// <param name="nColIndex">列号</param>
    /// <returns>是否可见</returns>
    public bool IsColumnVisible(int nColIndex)
    {
      if (nColIndex < 0 || nColIndex >= this.Count)
      {
        throw new System.ArgumentException();
      }

      // Both Hidden columns and InternalUse columns count as not visible.
      return (this[nColIndex].Flags & DxColumnFlags.Hidden) == 0 && (this[nColIndex].Flags & DxColumnFlags.InternalUse) == 0;
    }

    /// <summary>
    /// 是否为数目列
    /// </summary>
    /// <param name="nColIndex">列号</param>
    /// <returns>是否为数目列</returns>
    public bool IsCountCol(int nColIndex)
    {
      if (nColIndex >= 0 && nColIndex <= this.Count - 1)
      {
        return (this[nColIndex].Flags & DxColumnFlags.Count) != 0;
      }

      throw new System.ArgumentException();
    }

    /// <summary>
    /// 是否为外部链接列
    /// </summary>
    /// <param name="nColIndex">列号</param>
    /// <returns>是否为外部链接列</returns>
    public bool IsExternalCol(int nColIndex)
    {
      if (nColIndex >= 0 && nColIndex <= this.Count - 1)
      {
        return (this[nColIndex].Flags & DxColumnFlags.ExternalLinkCol) != 0;
      }

      throw new System.ArgumentException();
    }

    /// <summary>
    /// 是否为外部链接的关键列
    /// </summary>
    /// <param name="nColIndex">列号</param>
    /// <returns>是否为关键列</returns>
    public bool IsExternalKeyCol(int nColIndex)
    {
      // True when the column is the extracted-data key of an applied link.
      if (nColIndex >= 0 && nColIndex <= this.Count - 1)
      {
        List<MergeSetting> settings = this.m_MergeSettingList;
        if (settings != null && settings.Count > 0)
        {
          foreach (MergeSetting setting in this.m_MergeSettingList)
          {
            if (this.IndexOf(setting.ExtractedDataKey) == nColIndex)
            {
              return true;
            }
          }
        }

        return false;
      }

      throw new System.ArgumentException();
    }

    /// <summary>
    /// 是否为公式列
    /// </summary>
    /// <param name="strColGlobalName">全局名称</param>
    /// <returns>是否为公式列</returns>
    public bool IsFormulaCol(string strColGlobalName)
    {
      int nColIndex = this.IndexOf(strColGlobalName);
      return this.IsFormulaCol(nColIndex);
    }

    /// <summary>
    /// 是否为公式列
    /// </summary>
    /// <param name="nColIndex">列号</param>
    /// <returns>是否为公式列</returns>
    public bool IsFormulaCol(int nColIndex)
    {
      if (nColIndex >= 0 && nColIndex <= this.Count - 1)
      {
        return (this[nColIndex].Flags & DxColumnFlags.Formula) != 0;
      }

      throw new System.ArgumentException();
    }

    /// <summary>
    /// 移除之前的链接后合并表格
    /// </summary>
    /// <param name="mergeSetting">合并设置</param>
    public void MergeTableRemovePrevious(MergeSetting mergeSetting)
    {
      // Only the most recent link is undone before the new merge, and MergeTable's result is not
      // checked.
      List<MergeSetting> settings = this.m_MergeSettingList;
      if (settings != null && settings.Count > 0)
      {
        this.RemovePreviousLink(false);
      }

      this.MergeTable(mergeSetting);
      this.AutoSortReport();
    }

    /// <summary>
    /// 解析表达式中引用的列名
    /// </summary>
    /// <param name="strExpression">表达式</param>
    /// <returns>列名列表</returns>
    public List<string> ParseColNames(string strExpression)
    {
      // The newline padding gives names at the very start or end the non-word neighbours the
      // pattern requires. Example with columns Len and Width: "Len*2+Width" yields [Len, Width],
      // while "Lens" yields nothing. A name used twice is listed twice, and a report without
      // columns gives an empty list.
      string strSeparator = "\n";
      strExpression = strSeparator + strExpression + strSeparator;
      string pattern = this.ComposePattern();
      List<string> names = new List<string>();
      if (pattern.Length != 0)
      {
        Match match = new Regex(pattern).Match(strExpression);
        while (match.Success)
        {
          Group group = match.Groups["1"];
          if (group != null && group.Captures[0] != null)
          {
            names.Add(group.Captures[0].Value);
          }

          match = match.NextMatch();
        }
      }

      return names;
    }

    /// <summary>
    /// 用另一个报表的数据填充
    /// </summary>
    /// <param name="report">来源报表</param>
    private void PopulateDxReport(DxReport report)
    {
      if (null == report)
      {
        return;
      }

      // The source report's operation expands its collapsed rows before they are copied in; its
      // End collapses them again.
      bool bBegined = report.BeginDataTablePersistentOperation();
      this.PopulateDxReport(report.RawReportData);
      if (bBegined)
      {
        report.EndDataTablePersistentOperation();
      }
    }

    /// <summary>
    /// 移除一列
    /// </summary>
    /// <param name="value">要移除的列</param>
    /// <returns>是否移除成功</returns>
    public virtual bool Remove(IDxColumn2 value)
    {
      // Only formula columns can be removed. Any other column, or one not in the list, ends in an
      // ArgumentException from RemoveFormulaCol.
      return this.RemoveFormulaCol(this.IndexOf(value));
    }

    /// <summary>
    /// 移除指定位置的列
    /// </summary>
    /// <param name="index">位置</param>
    public virtual void RemoveAt(int index)
    {
      // An index out of range throws from the list indexer before Remove runs.
      this.Remove(this[index]);
    }

    /// <summary>
    /// 移除过滤器
    /// </summary>
    /// <param name="nColIndex">列号</param>
    public void RemoveFilter(int nColIndex)
    {
      if (nColIndex < 0 || nColIndex >= this.Count)
      {
        throw new System.ArgumentException();
      }

      bool bBegined = this.BeginDataTablePersistentOperation();
      if (this[nColIndex] != null)
      {
        this[nColIndex].Filter = "";
      }

      // IntegrateFilters also assigns RowFilter, so it needs the view as well.
      this.IntegrateFilters();
      if (this.ReportView != null)
      {
        this.ReportView.RowFilter = this.m_strFilter;
      }

      if (bBegined)
      {
        this.EndDataTablePersistentOperation();
      }
    }

    /// <summary>
    /// 移除页脚
    /// </summary>
    /// <param name="nColIndex">列号</param>
    public void RemoveFooter(int nColIndex)
    {
      if (nColIndex < 0 || nColIndex >= this.Count)
      {
        throw new System.ArgumentException();
      }

      // The last view row is taken to be the subtotal row. It is deleted once no column has a
      // footer left. It is taken while the column still has its footer, since only then does a
      // sorted view keep it last.
      if (this[nColIndex].SubTotalMode != DxSubTotalMode.None)
      {
        System.Data.DataRowView footerRow = (this.ReportView != null && this.ReportView.Count > 0) ? this.ReportView[this.ReportView.Count - 1] as System.Data.DataRowView : null;
        // The mode is cleared before HasSubTotalRow is asked, so the check is whether any other
        // column still has a footer.
        this[nColIndex].SubTotalMode = DxSubTotalMode.None;
        if (footerRow != null)
        {
          footerRow[this[nColIndex].GlobalName] = System.DBNull.Value;
          if (!this.HasSubTotalRow)
          {
            this.ReportView.Delete(this.ReportView.Count - 1);
          }
        }
      }
    }

    /// <summary>
    /// 移除公式列
    /// </summary>
    /// <param name="nColIndex">列号</param>
    /// <returns>是否移除成功</returns>
    public bool RemoveFormulaCol(int nColIndex)
    {
      if (nColIndex < 0 || nColIndex > this.Count - 1)
      {
        throw new System.ArgumentException();
      }

      IDxColumn2 column = this[nColIndex];
      if (null == column)
      {
        return false;
      }

      if ((column.Flags & DxColumnFlags.Formula) == 0)
      {
        throw new System.ArgumentException();
      }

      // Removes the column's footer, its filter, the formula columns that use it, its raw column
      // and its sort entry, and finally the descriptor.
      this.ValidateBeforeColDeleted(nColIndex);
      // The same global name is also removed from each link snapshot, so RemovePreviousLink, which
      // restores from a snapshot, finds no such column there.
      List<MergeSetting> settings = this.m_MergeSettingList;
      if (settings != null)
      {
        foreach (MergeSetting setting in settings)
        {
          if (setting != null && setting.Report != null)
          {
            int nIndex = setting.Report.IndexOf(column.GlobalName);
            if (nIndex >= 0)
            {
              setting.Report.RemoveFormulaCol(nIndex);
            }
          }
        }
      }

      return true;
    }

    /// <summary>
    /// 移除最近一次外部链接
    /// </summary>
    /// <param name="bAutoSort">是否自动排序</param>
    public void RemovePreviousLink(bool bAutoSort)
    {
      // Undoes the newest link. The data is restored from that link's snapshot report, whose
      // column flags and display names are copied back; the key column then loses its link flag
      // and the setting is dropped.
      List<MergeSetting> settings = this.m_MergeSettingList;
      if (settings == null)
      {
        return;
      }

      int nLast = settings.Count - 1;
      if (nLast >= 0)
      {
        MergeSetting setting = this.m_MergeSettingList[nLast];
        if (null == setting)
        {
          return;
        }

        this.RefreshReportUse(setting.Report, true);
        int nKeyIndex = this.IndexOf(setting.ExtractedDataKey);
        IDxColumn2 keyColumn = this[nKeyIndex];
        if (null == keyColumn)
        {
          return;
        }

        keyColumn.Flags = keyColumn.Flags & ~DxColumnFlags.ExternalLinkCol;
        this.m_MergeSettingList.RemoveAt(nLast);
      }

      if (bAutoSort)
      {
        this.AutoSortReport();
      }
    }

    /// <summary>
    /// 移除最近一次外部链接并自动排序
    /// </summary>
    public void RemovePreviousLink()
    {
      this.RemovePreviousLink(true);
    }

    /// <summary>
    /// 清空所有过滤器
    /// </summary>
    public void ResetAllFilters()
    {
      bool bBegined = this.BeginDataTablePersistentOperation();
      this.m_strFilter = "";
      foreach (IDxColumn2 column in this)
      {
        column.Filter = "";
      }

      if (this.ReportView != null)
      {
        this.ReportView.RowFilter = this.m_strFilter;
      }

      if (bBegined)
      {
        this.EndDataTablePersistentOperation();
      }
    }

    /// <summary>
    /// 显示所有列
    /// </summary>
    public void ShowAllCols()
    {
      // -1 stands for all columns: every non-internal column, formula columns included, is shown,
      // while the single-column path rejects formula columns.
      this.ColumnsVisible(-1, true);
    }

    /// <summary>
    /// 显示某列
    /// </summary>
    /// <param name="globalName">全局名称</param>
    public void ShowColumn(string globalName)
    {
      int nColIndex = this.IndexOf(globalName);
      this.ShowColumn(nColIndex);
    }

    /// <summary>
    /// 显示某列
    /// </summary>
    /// <param name="nColIndex">列号</param>
    public void ShowColumn(int nColIndex)
    {
      this.ColumnsVisible(nColIndex, true);
    }

    /// <summary>
    /// 取消相同行的聚合
    /// </summary>
    public void UnAggregateIdenticalRows()
    {
      // Nothing is done unless rows are collapsed and data exists.
      if (!this.m_bInAggregateMode || this.RawReportData == null)
      {
        return;
      }

      Hashtable footers = this.RemoveAllColumnsFooter();
      // RejectChanges brings back the rows marked deleted and the values that summing overwrote,
      // since both were left uncommitted.
      this.RawReportData.RejectChanges();
      int nCountIndex = this.GetCountColIndex();
      if (nCountIndex < 0)
      {
        throw new EvnoTec.ZaldeLix.Runtime.Exception((EvnoTec.ZaldeLix.Runtime.ErrorStatus)335);
      }

      string countColName = this[nCountIndex].GlobalName;
      // Counts were committed during the collapse and survive the reject, so each row is reset to
      // 1 explicitly.
      for (int i = 0; i < this.RawReportData.Rows.Count; i++)
      {
        this.RawReportData.Rows[i][countColName] = 1;
      }

      // Formulas that refer to AcDxCount are recomputed for the restored counts before the changes
      // are committed.
      this.UpdateFormualColsWithCount();
      this.RawReportData.AcceptChanges();
      this.m_bInAggregateMode = false;
      this.RefreshAllFooters(footers);
    }

    /// <summary>
    /// 更新报表的显示名称
    /// </summary>
    /// <param name="objectDisplayPair">对象显示名称</param>
    /// <param name="propertyDisplayPair">属性显示名称</param>
    public void UpdateDxReport(Dictionary<string, string> objectDisplayPair, Dictionary<string, string> propertyDisplayPair)
    {
      string objectGlobalNameCol = "AcDxObjectTypeGlobalName";
      string objectNameCol = "AcDxObjectTypeName";
      // The pairs are merged into the report's own map, unless the caller passed that same map, as
      // CreateReport does.
      if (null != objectDisplayPair && this.m_objectDisplayPair != objectDisplayPair)
      {
        foreach (string key in objectDisplayPair.Keys)
        {
          this.m_objectDisplayPair[key] = objectDisplayPair[key];
        }
      }

      if (propertyDisplayPair != null && propertyDisplayPair.Count != 0 || objectDisplayPair != null && objectDisplayPair.Count != 0)
      {
        // The persistent operation expands collapsed rows so renames reach every row, and
        // collapses them again afterwards.
        bool bBegined = this.BeginDataTablePersistentOperation();
        if (propertyDisplayPair != null)
        {
          foreach (string key in propertyDisplayPair.Keys)
          {
            // Keys are raw column names; a key that is neither renamed nor a global name makes
            // GetGlobalNameFromRawTableColName throw.
            string globalName = this.GetGlobalNameFromRawTableColName(key);
            int nIndex = this.IndexOf(globalName);
            if (nIndex >= 0)
            {
              IDxColumn2 column = this[nIndex];
              if (null != column)
              {
                // Display names are kept unique, ignoring the column itself.
                column.DisplayName = this.GetColDispNameFor(propertyDisplayPair[key], column.GlobalName);
              }
            }
          }
        }

        if (objectDisplayPair != null)
        {
          foreach (System.Data.DataRow row in this.RawReportData.Rows)
          {
            // Rows are matched on the object-type global-name column and get the display text in
            // the name column. The cast to string throws for a DBNull cell there.
            if (objectDisplayPair.ContainsKey((string)row[objectGlobalNameCol]))
            {
              row[objectNameCol] = objectDisplayPair[(string)row[objectGlobalNameCol]];
            }
          }
        }

        if (bBegined)
        {
          this.EndDataTablePersistentOperation();
        }
      }
    }

    /// <summary>
    /// 更新排序字符串
    /// </summary>
    /// <param name="strName">列名</param>
    /// <param name="bAcsend">是否升序</param>
    public void UpdateSortString(string strName, bool bAcsend)
    {
      if (null == this.SortSpecification)
      {
        return;
      }

      // Single-column sorting replaces the spec. Multi-column sorting toggles or adds: with "Len
      // DESC" present, asking for Len DESC turns it into "Len ASC", and asking for Len ASC also
      // gives "Len ASC" by replacing the reverse. A new column goes first, as in "Name ASC,Len
      // DESC". Presence is tested by substring search.
      string strSort = strName + (bAcsend ? " ASC" : " DESC");
      string strReverse = strName + (!bAcsend ? " ASC" : " DESC");
      if (!this.MultiSorted)
      {
        this.SortSpecification = strSort;
      }
      else if (this.SortSpecification.IndexOf(strSort) < 0)
      {
        if (this.SortSpecification.IndexOf(strReverse) < 0)
        {
          if (this.SortSpecification.Length != 0)
          {
            strSort = strSort + ",";
          }

          this.SortSpecification = strSort + this.SortSpecification;
        }
        else
        {
          this.SortSpecification = DxReport.ReplaceColFromSortString(this.SortSpecification, strName, strSort);
        }
      }
      else
      {
        this.SortSpecification = DxReport.ReplaceColFromSortString(this.SortSpecification, strName, strReverse);
      }

      // Assigning SortSpecification has already updated the view's Sort; Resort applies it now.
      if (this.ReportView != null)
      {
        this.ReportView.Sort = this.SortSpecification;
        this.ReportView.Resort();
      }
    }

    /// <summary>
    /// 按格式匹配行
    /// </summary>
    /// <param name="ExtractedDt">提取的数据表</param>
    /// <param name="strExtractedKey">提取列名</param>
    /// <param name="strExternalKey">参考列名</param>
    /// <param name="externalRow">外部行</param>
    /// <param name="bTrimSpace">是否空格处理</param>
    /// <param name="dxcol">提供格式的列</param>
    /// <returns>匹配到的行</returns>
    internal static System.Data.DataRow[] GetMatchedRowsWithFormat(System.Data.DataTable ExtractedDt, string strExtractedKey, string strExternalKey, System.Data.DataRow externalRow, bool bTrimSpace, DxColumn2 dxcol)
    {
      // Formats each extracted key with dxcol's format and compares it to the external value's
      // text, trimming both for string keys when asked. Rows whose key fails to format are
      // skipped. An empty format gives null, while a search that finds nothing gives an empty
      // array.
      if (null == ExtractedDt || null == externalRow || null == dxcol)
      {
        return null;
      }

      bool bStringKey = ExtractedDt.Columns[strExtractedKey].DataType == typeof(string);
      object externalValue = externalRow[strExternalKey];
      if (externalValue == null || System.DBNull.Value == externalValue)
      {
        return null;
      }

      if (dxcol.FormatInfo.Format == string.Empty)
      {
        return null;
      }

      List<System.Data.DataRow> matchedRows = new List<System.Data.DataRow>();
      foreach (System.Data.DataRow row in ExtractedDt.Rows)
      {
        try
        {
          // MergeTable passes the same name for both keys, so this tests the row's own key cell.
          if (row[strExternalKey] != System.DBNull.Value)
          {
            string formatted = ApplyFormat(row[strExtractedKey], dxcol.FormatInfo);
            if (null == formatted || "" == formatted)
            {
              continue;
            }

            if (formatted == externalValue.ToString())
            {
              matchedRows.Add(row);
            }
            else if (bStringKey && bTrimSpace && formatted.Trim() == externalValue.ToString().Trim())
            {
              matchedRows.Add(row);
            }
          }
        }
        catch (System.Exception)
        {
        }
      }

      return matchedRows.ToArray();
    }

    /// <summary>
    /// 把一行数据累加到求和表中
    /// </summary>
    /// <param name="tbl">求和表</param>
    /// <param name="row">要添加的行</param>
    private void AddOneRowToSum(Hashtable tbl, System.Data.DataRow row)
    {
      // For each column not set to Separate, adds the value converted to double into tbl under its
      // global name; DBNull cells and cells that will not convert are left out. Example: Len 2 and
      // 3.5 over two rows give 5.5.
      foreach (IDxColumn2 column in this)
      {
        if (column.CombineMode == DxCombineMode.Separate)
        {
          continue;
        }

        double value = 0d;
        if (row[column.GlobalName] == System.DBNull.Value)
        {
          continue;
        }

        try
        {
          value = (double)System.Convert.ChangeType(row[column.GlobalName], typeof(double));
        }
        catch (System.Exception)
        {
          continue;
        }

        if (!tbl.ContainsKey(column.GlobalName))
        {
          tbl[column.GlobalName] = value;
        }
        else
        {
          tbl[column.GlobalName] = (double)tbl[column.GlobalName] + value;
        }
      }
    }

    /// <summary>
    /// 在没有设置排序时自动排序
    /// </summary>
    private void AutoSortReport()
    {
      // Runs only when no sort has been chosen, and sets the view's Sort without touching
      // m_strSort, so SortSpecification stays empty. The choice is the visible count column, else
      // the visible object-name column, else the first visible non-internal column, ascending in
      // each case; when none qualifies, the view sort is cleared.
      if (this.SortSpecification != null && this.SortSpecification.Length != 0)
      {
        return;
      }

      string strAsc = " ASC";
      string oldSort = this.ReportView.Sort;
      string newSort = "";
      int nCountIndex = this.IndexOf("AcDxCount");
      int nNameIndex = this.IndexOf("AcDxObjectTypeName");
      if (nCountIndex >= 0 && this[nCountIndex] != null && (this[nCountIndex].Flags & DxColumnFlags.Hidden) == 0)
      {
        newSort = "AcDxCount" + strAsc;
      }
      else if (nNameIndex >= 0 && this[nNameIndex] != null && (this[nNameIndex].Flags & DxColumnFlags.Hidden) == 0)
      {
        newSort = "AcDxObjectTypeName" + strAsc;
      }
      else
      {
        for (int i = 0; i < this.Count; i++)
        {
          if (null != this[i] && (this[i].Flags & DxColumnFlags.Hidden) == 0 && (this[i].Flags & DxColumnFlags.InternalUse) == 0)
          {
            newSort = this[i].GlobalName + strAsc;
            break;
          }
        }
      }

      if (string.Compare(oldSort, newSort, false) != 0)
      {
        this.ReportView.Sort = newSort;
      }
    }

    /// <summary>
    /// 启动操作存储
    /// </summary>
    /// <returns>布尔值-是否由本次调用启动</returns>
    private bool BeginDataTablePersistentOperation()
    {
      // A nested call returns false and changes nothing, so only the matching End of the outer
      // caller closes the operation.
      if (this.m_bPersistOpBegined)
      {
        return false;
      }

      if (this.ReportView != null)
      {
        this.ReportView.ResortEnabled = false;
      }

      this.m_bPersistOpBegined = true;
      // Footers are taken off before the data is touched, and kept for End.
      this.m_tblFooter = this.RemoveAllColumnsFooter();
      if (this.RawReportData != null)
      {
        // In aggregate mode, rejecting pending changes expands collapsed rows and restores summed
        // values. Otherwise pending edits are committed, so a later reject keeps them.
        if (this.m_bInAggregateMode)
        {
          this.RawReportData.RejectChanges();
        }
        else
        {
          this.RawReportData.AcceptChanges();
        }
      }

      return true;
    }

    /// <summary>
    /// 修改列名
    /// </summary>
    /// <param name="rawTable">要修改列名的表</param>
    /// <param name="colName">要修改的列名</param>
    private void ChangeNameFor(System.Data.DataTable rawTable, string colName)
    {
      // Renames colName's column to its mapped name, or to the first free "GlobalNameN", which is
      // then recorded in the map.
      if (rawTable == null || null == this.m_invalidColumnNames)
      {
        return;
      }

      System.Data.DataColumn column = rawTable.Columns[colName];
      if (this.m_invalidColumnNames.ContainsKey(colName))
      {
        // A column already holding the mapped name is moved aside first. Example: with "a b"
        // mapped to GlobalName1 and a table that also has a column named GlobalName1, that column
        // becomes GlobalName2 (mapped from GlobalName1), and "a b" then takes GlobalName1.
        this.ChangeNameFor(rawTable, this.m_invalidColumnNames[colName] as string);
        if (column != null)
        {
          column.ColumnName = this.m_invalidColumnNames[colName] as string;
        }
      }
      else if (column != null)
      {
        string prefix = "GlobalName";
        int nSuffix = 1;
        string newName;
        // Tries GlobalName1, GlobalName2 and so on, skipping names used as mapping values or by
        // columns of this table.
        do
        {
          newName = prefix + nSuffix.ToString();
          nSuffix = nSuffix + 1;
        }
        while (this.m_invalidColumnNames.ContainsValue(newName) || rawTable.Columns[newName] != null);

        this.m_invalidColumnNames[colName] = newName;
        column.ColumnName = newName;
      }
    }

    /// <summary>
    /// 列的合并方式修改后的通知
    /// </summary>
    /// <param name="sender">修改的列</param>
    /// <param name="e">修改事件</param>
    private void CmChanged_EventHandler(object sender, CombineModeChangedEventArgs e)
    {
      // A changed combine mode alters both the row key, which leaves out Sum columns, and what
      // gets summed, so rows are collapsed again. Resorting is suspended only if this handler
      // turned it off, and is then turned back on.
      if (this.m_bInAggregateMode && this.ReportView != null)
      {
        bool bResortDisabled = false;
        if (this.ReportView.ResortEnabled)
        {
          this.ReportView.ResortEnabled = false;
          bResortDisabled = true;
        }

        this.AggregateIdenticalRows();
        if (bResortDisabled)
        {
          this.ReportView.ResortEnabled = true;
        }
      }
    }

    /// <summary>
    /// 列的合并方式修改前的检查，不能求和时取消修改
    /// </summary>
    /// <param name="sender">DxColumn2对象</param>
    /// <param name="e">修改事件参数</param>
    private void CmChanging_EventHandler(object sender, CombineModeChangingEventArgs e)
    {
      if (null == e)
      {
        throw new System.Exception();
      }

      DxColumn2 column = sender as DxColumn2;
      if (null == column)
      {
        throw new System.Exception();
      }

      // A column that cannot be summed refuses the change, whatever the new mode is. A column that
      // is not in this report gives index -1, which throws.
      if (!this.CanCombineSum(column.GlobalName))
      {
        e.Cancel = true;
      }
    }

    /// <summary>
    /// 添加外部数据列
    /// </summary>
    /// <param name="sender">数据添加</param>
    /// <param name="e">数据集事件参数</param>
    private void Columns_CollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
    {
      // Attached only while PopulateDxReport adds new source columns. Each added DataColumn gets a
      // descriptor appended to the end of the list, which the caller picks up as the last entry.
      // Any collection change is handled as an add.
      if (null == e)
      {
        throw new System.Exception();
      }

      DxColumn2 column = this.CreateDxColumn2();
      System.Data.DataColumn dataColumn = e.Element as System.Data.DataColumn;
      if (null != column && null != dataColumn)
      {
        column.DisplayName = this.GetColDispName(dataColumn.ColumnName);
        column.GlobalName = dataColumn.ColumnName;
        this.SetFormatInfo(column, dataColumn);
        if (this.m_ColLists != null)
        {
          this.m_ColLists.Add(column);
        }
      }
    }

    /// <summary>
    /// 隐藏或显示表格某列
    /// </summary>
    /// <param name="nColIndex">要操作的列的下标，-1表示所有列</param>
    /// <param name="bShow">表示显示或隐藏</param>
    private void ColumnsVisible(int nColIndex, bool bShow)
    {
      if (nColIndex == -1)
      {
        foreach (IDxColumn2 column in this)
        {
          if ((column.Flags & DxColumnFlags.InternalUse) == 0)
          {
            if (bShow)
            {
              column.Flags = column.Flags & ~DxColumnFlags.Hidden;
            }
            else
            {
              column.Flags = column.Flags | DxColumnFlags.Hidden;
            }
          }
        }

        this.AutoSortReport();
        return;
      }

      if (nColIndex < 0 || nColIndex >= this.Count)
      {
        throw new System.ArgumentException();
      }

      IDxColumn2 target = this[nColIndex];
      // Formula columns cannot be hidden or shown one at a time.
      if (null == target || (target.Flags & DxColumnFlags.Formula) != 0)
      {
        throw new System.ArgumentException();
      }

      if (bShow)
      {
        target.Flags = target.Flags & ~DxColumnFlags.Hidden;
      }
      else
      {
        target.Flags = target.Flags | DxColumnFlags.Hidden;
      }

      // Hiding may remove the column the automatic sort used, so the sort column is chosen again.
      this.AutoSortReport();
    }

    /// <summary>
    /// 生成匹配所有列名的正则表达式
    /// </summary>
    /// <returns>对应的正则表达式</returns>
    private string ComposePattern()
    {
      // Each column name becomes a named group "1" that must be followed by a non-word character.
      // Every alternative must also be preceded by one, which a name just matched may have used
      // as its follower. Column names are placed into the pattern as they are.
      string pattern = "";
      foreach (IDxColumn2 column in this)
      {
        if (pattern.Length > 0)
        {
          pattern = pattern + "|";
        }

        pattern = pattern + "(?<1>" + column.GlobalName + ")[^a-zA-Z_0-9]";
      }

      if (pattern.Length == 0)
      {
        return pattern;
      }

      return "(?<=[^a-zA-Z_0-9])(?:" + pattern + ")";
    }

    /// <summary>
    /// 创建列并注册事件
    /// </summary>
    /// <returns>生成的列</returns>
    private DxColumn2 CreateDxColumn2()
    {
      // Each descriptor made here is hooked to this report's combine-mode handlers.
      DxColumn2 column = new DxColumn2();
      column.CombineModeChanged += new CombineModeChangedEventHandler(this.CmChanged_EventHandler);
      column.CombineModeChanging += new CombineModeChangingEventHandler(this.CmChanging_EventHandler);
      return column;
    }

    /// <summary>
    /// 创建原始表格及其视图
    /// </summary>
    private void CreateRawReportTable()
    {
      // Replaces the raw table and the view together; the old view is not reused.
      System.Data.DataTable rawTable = new System.Data.DataTable();
      this.m_rawReportTable = rawTable;
      this.m_rawReportView = new TypeDataView(rawTable, this);
    }

    /// <summary>
    /// 终止存储并通知
    /// </summary>
    private void EndDataTablePersistentOperation()
    {
      // Commits the operation's edits so a later reject keeps them, closes the operation,
      // collapses rows again in aggregate mode, puts back the footers Begin saved, and lets the
      // view resort again.
      if (this.m_bPersistOpBegined && null != this.RawReportData)
      {
        this.RawReportData.AcceptChanges();
      }

      this.m_bPersistOpBegined = false;
      if (this.m_bInAggregateMode)
      {
        this.AggregateIdenticalRows();
      }

      this.RefreshAllFooters(this.m_tblFooter);
      if (this.ReportView != null)
      {
        this.ReportView.ResortEnabled = true;
      }
    }

    /// <summary>
    /// 转义字符串
    /// </summary>
    /// <param name="s">原始字符串</param>
    /// <returns>转义后字符串</returns>
    private static string EscapeSqlString(string s)
    {
      // Doubles single quotes for a quoted DataTable expression literal: it's gives it''s.
      if (s == null)
      {
        return null;
      }

      return s.Replace("'", "''");
    }

    /// <summary>
    /// 计算公式列
    /// </summary>
    /// <param name="strColGlobal">公式列的全局名称</param>
    private void EvaluateFormulaCol(string strColGlobal)
    {
      // Each row's value is the formula with the row's values put in place of the column names
      // (distances, areas and volumes in architectural or engineering units as inch
      // expressions), evaluated as an arithmetic expression. A row with an empty value, or whose
      // expression does not evaluate, gets no value.
      int nColIndex = this.IndexOf(strColGlobal);
      if (nColIndex < 0 || null == this.RawReportData || null == this.RawReportData.Columns[strColGlobal])
      {
        return;
      }

      string strFormula = this[nColIndex].Formula;
      if (strFormula == null || strFormula.Length == 0)
      {
        return;
      }

      // Referenced names are collected without repeats, and the column itself is left out, so its
      // own name is not substituted.
      List<string> uniqueCols = new List<string>();
      foreach (string name in this.ParseColNames(strFormula))
      {
        if (!uniqueCols.Contains(name) && name != strColGlobal)
        {
          uniqueCols.Add(name);
        }
      }

      // The formula becomes a format string with {0}, {1} and so on in place of the names, in the
      // same order as args.
      string strFormat = this.GetFormatString(strFormula, uniqueCols);
      // An empty DataTable serves only as the arithmetic evaluator, through Compute.
      System.Data.DataTable calculator = new System.Data.DataTable();
      foreach (System.Data.DataRow row in this.RawReportData.Rows)
      {
        if (row.RowState == DataRowState.Deleted)
        {
          continue;
        }

        object[] args = new object[uniqueCols.Count];
        bool bComplete = true;
        for (int i = 0; i < uniqueCols.Count && bComplete; i++)
        {
          object value = row[uniqueCols[i]];
          // One empty input leaves the whole row without a value.
          if (value == null || value == System.DBNull.Value || value.ToString().Length == 0)
          {
            bComplete = false;
            break;
          }

          int nIndex = this.IndexOf(uniqueCols[i]);
          EvnoTec.ZaldeLix.DatabaseServices.UnitType unit = nIndex < 0 ? EvnoTec.ZaldeLix.DatabaseServices.UnitType.Unitless : this[nIndex].OriginalFormatInfo.UnitType;
          string strExp;
          if (!this.GetExpString(value, unit, out strExp))
          {
            // Invariant text keeps the decimal point a dot for Compute.
            strExp = System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
          }

          // Each value is put in parentheses, so negatives keep their sign: Len-Width with Len = 5
          // and Width = -2 gives (5)-(-2) = 7.
          args[i] = "(" + strExp + ")";
        }

        object result = System.DBNull.Value;
        if (bComplete)
        {
          try
          {
            // An inch mark only tells that the number is in inches, the drawing's unit in these
            // formats.
            string strExpression = string.Format(strFormat, args).Replace("\"", "").Trim();
            // A literal brace in the formula, an invalid expression or a non-numeric result throws
            // here and gives DBNull. Example: Len*AcDxCount with 2.5 and 3 gives (2.5)*(3) = 7.5.
            result = System.Convert.ToDouble(calculator.Compute(strExpression, ""), System.Globalization.CultureInfo.InvariantCulture);
          }
          catch (System.Exception)
          {
            result = System.DBNull.Value;
          }
        }

        row[strColGlobal] = result;
      }
    }

    /// <summary>
    /// 填充报表
    /// </summary>
    /// <param name="rawTable">提取的数据</param>
    public virtual void PopulateDxReport(System.Data.DataTable rawTable)
    {
      // The report keeps its column setup (order, names, flags, formulas, formats, filters,
      // subtotals, links) and takes its rows from the extracted data: columns the data no longer
      // has are dropped, new ones are added after the others, every row starts with a count of 1,
      // and then the formulas, the grouping of identical rows, the links and the subtotals are
      // applied again.
      if (null == rawTable)
      {
        throw new System.ArgumentNullException();
      }

      // The caller's table is copied, so the renames made by ValidateColumnNames stay inside this
      // report.
      System.Data.DataTable source = rawTable.Copy();
      this.ValidateColumnNames(source);
      List<MergeSetting> merges = this.m_MergeSettingList;
      // Settings are detached here and re-applied at the end; MergeTable appends a fresh setting
      // for each one.
      this.m_MergeSettingList = null;
      List<IDxColumn2> oldColumns = this.m_ColLists ?? new List<IDxColumn2>();
      this.m_ColLists = new List<IDxColumn2>();
      Hashtable footers = new Hashtable();
      this.CreateRawReportTable();
      System.Data.DataTable raw = this.m_rawReportTable;
      foreach (IDxColumn2 item in oldColumns)
      {
        DxColumn2 column = item as DxColumn2;
        // Old descriptors are kept in their order, unless a column with that global name has
        // already been added.
        if (null == column || raw.Columns[column.GlobalName] != null)
        {
          continue;
        }

        // Footer modes are saved and cleared so the footers are built again over the new rows at
        // the end.
        if (column.SubTotalMode != DxSubTotalMode.None)
        {
          footers[column] = column.SubTotalMode;
          column.SubTotalMode = DxSubTotalMode.None;
        }

        System.Data.DataColumn dataColumn;
        if ((column.Flags & DxColumnFlags.Count) != 0)
        {
          dataColumn = raw.Columns.Add(column.GlobalName, typeof(int));
        }
        else if ((column.Flags & DxColumnFlags.Formula) != 0)
        {
          dataColumn = raw.Columns.Add(column.GlobalName, typeof(double));
        }
        else
        {
          // Plain columns survive only if the new data still has them, and their link flag is
          // cleared because the links are made again below. Link columns created by MergeTable
          // carry generated names that the data lacks, so they are dropped and created again.
          System.Data.DataColumn sourceColumn = source.Columns[column.GlobalName];
          if (null == sourceColumn)
          {
            continue;
          }

          dataColumn = raw.Columns.Add(column.GlobalName, sourceColumn.DataType);
          dataColumn.Caption = sourceColumn.Caption;
          column.Flags = column.Flags & ~DxColumnFlags.ExternalLinkCol;
        }

        this.SetFormatInfo(column, dataColumn);
        this.m_ColLists.Add(column);
      }

      List<IDxColumn2> newColumns = new List<IDxColumn2>();
      // The handler appends a descriptor for each column added in this loop.
      raw.Columns.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(this.Columns_CollectionChanged);
      try
      {
        foreach (System.Data.DataColumn sourceColumn in source.Columns)
        {
          if (raw.Columns[sourceColumn.ColumnName] == null)
          {
            raw.Columns.Add(sourceColumn.ColumnName, sourceColumn.DataType).Caption = sourceColumn.Caption;
            // The handler has just appended this column's descriptor, so it is the list's last
            // entry.
            newColumns.Add(this.m_ColLists[this.m_ColLists.Count - 1]);
          }
        }
      }
      finally
      {
        raw.Columns.CollectionChanged -= new System.ComponentModel.CollectionChangeEventHandler(this.Columns_CollectionChanged);
      }

      foreach (IDxColumn2 column in newColumns)
      {
        string caption = raw.Columns[column.GlobalName].Caption;
        // A caption that differs from the name becomes the display name, made unique.
        if (caption != null && caption.Length > 0 && caption != column.GlobalName)
        {
          column.DisplayName = this.GetColDispNameFor(caption, column.GlobalName);
        }

        this.SetFlagForInternalColumn(column as DxColumn2);
      }

      // If no count column survived, one is created and placed first in the list.
      if (this.GetCountColIndex() < 0)
      {
        DxColumn2 countColumn = this.CreateDxColumn2();
        countColumn.GlobalName = "AcDxCount";
        countColumn.DisplayName = this.GetCountColDispName();
        countColumn.Flags = DxColumnFlags.Count;
        System.Data.DataColumn dataColumn = raw.Columns.Add(countColumn.GlobalName, typeof(int));
        this.SetFormatInfo(countColumn, dataColumn);
        this.m_ColLists.Insert(0, countColumn);
      }

      string countColName = this[this.GetCountColIndex()].GlobalName;
      foreach (System.Data.DataRow sourceRow in source.Rows)
      {
        System.Data.DataRow newRow = raw.NewRow();
        foreach (System.Data.DataColumn sourceColumn in source.Columns)
        {
          // Columns are copied by name, and the count cell starts at 1.
          newRow[sourceColumn.ColumnName] = sourceRow[sourceColumn];
        }

        newRow[countColName] = 1;
        raw.Rows.Add(newRow);
      }

      raw.AcceptChanges();
      foreach (IDxColumn2 column in this)
      {
        if ((column.Flags & DxColumnFlags.Formula) != 0)
        {
          this.EvaluateFormulaCol(column.GlobalName);
        }
      }

      // Formula results are committed so a later RejectChanges does not clear them.
      raw.AcceptChanges();
      this.IntegrateFilters();
      // The mode is cleared so AggregateIdenticalRows does not try to expand first; it sets the
      // mode back to true when it collapses.
      bool bAggregate = this.m_bInAggregateMode;
      this.m_bInAggregateMode = false;
      if (bAggregate)
      {
        this.AggregateIdenticalRows();
      }

      if (merges != null)
      {
        foreach (MergeSetting merge in merges)
        {
          if (merge != null)
          {
            // Saved links are re-applied in their original order.
            this.MergeTable(merge);
          }
        }
      }

      this.RefreshAllFooters(footers);
    }

    /// <summary>
    /// 按格式信息格式化值
    /// </summary>
    /// <param name="value">值</param>
    /// <param name="formatInfo">格式信息</param>
    /// <returns>格式化后的文字</returns>
    internal static string ApplyFormat(object value, FormatInfo formatInfo)
    {
      // The format codes are the field codes of the units: "%luN" a distance in linear format N
      // (1 scientific, 2 decimal, 3 engineering, 4 architectural, 5 fractional, 6 the drawing's),
      // "%auN" an angle in angular format N (0 degrees, 1 DMS, 2 grads, 3 radians, 4 surveyor, 5
      // the drawing's), optionally with "%prN" for the precision (else the drawing's). Other
      // formats show the value as it is.
      if (value == null || value == System.DBNull.Value)
      {
        return "";
      }

      string format = null == formatInfo ? null : formatInfo.Format;
      Match match = format == null ? Match.Empty : Regex.Match(format, "%(?<kind>lu|au)(?<mode>[0-9])(%pr(?<prec>[0-9]))?");
      if (!match.Success)
      {
        // A format without those codes, or no format at all, gives the value's text in the current
        // culture.
        return System.Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
      }

      // Non-numeric values throw here; CreateTable and GetMatchedRowsWithFormat catch the
      // exception.
      double number = System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
      int mode = int.Parse(match.Groups["mode"].Value);
      int precision = match.Groups["prec"].Success ? int.Parse(match.Groups["prec"].Value) : -1;
      if (match.Groups["kind"].Value == "lu")
      {
        // Modes 1 to 5 are cast and the others fall back to Current. So "%lu2" uses format 2, and
        // "%lu6", which SetFormatInfo gives to distance, area and volume, uses Current. Precision
        // is -1 without %pr.
        EvnoTec.ZaldeLix.Runtime.DistanceUnitFormat distanceFormat = mode >= 1 && mode <= 5 ? (EvnoTec.ZaldeLix.Runtime.DistanceUnitFormat)mode : EvnoTec.ZaldeLix.Runtime.DistanceUnitFormat.Current;
        return EvnoTec.ZaldeLix.Runtime.Converter.DistanceToString(number, distanceFormat, precision);
      }

      // Modes 0 to 4 are cast and 5 to 9 fall back to Current, so "%au5" uses Current.
      EvnoTec.ZaldeLix.Runtime.AngularUnitFormat angleFormat = mode <= 4 ? (EvnoTec.ZaldeLix.Runtime.AngularUnitFormat)mode : EvnoTec.ZaldeLix.Runtime.AngularUnitFormat.Current;
      return EvnoTec.ZaldeLix.Runtime.Converter.AngleToString(number, angleFormat, precision);
    }

    /// <summary>
    /// 根据类型获取表格数据类型
    /// </summary>
    /// <param name="t">类型</param>
    /// <returns>表格数据类型</returns>
    private EvnoTec.ZaldeLix.DatabaseServices.DataType GetAcadDataType(Type t)
    {
      // Types not listed, such as long, ulong, decimal and bool, map to Unknown, which
      // CanCombineSum refuses.
      if (t == typeof(string))
      {
        return EvnoTec.ZaldeLix.DatabaseServices.DataType.String;
      }

      if (t == typeof(short) || t == typeof(int) || t == typeof(ushort) || t == typeof(uint) || t == typeof(sbyte) || t == typeof(byte))
      {
        return EvnoTec.ZaldeLix.DatabaseServices.DataType.Long;
      }

      if (t == typeof(DateTime))
      {
        return EvnoTec.ZaldeLix.DatabaseServices.DataType.Date;
      }

      if (t == typeof(float) || t == typeof(double))
      {
        return EvnoTec.ZaldeLix.DatabaseServices.DataType.Double;
      }

      return EvnoTec.ZaldeLix.DatabaseServices.DataType.Unknown;
    }

    /// <summary>
    /// 获取不重复的数目列显示名称
    /// </summary>
    /// <returns>显示名称</returns>
    private string GetCountColDispName()
    {
      // If the resource text N is taken, " N " is tried, then "  N  ", with one more space on each
      // side each round.
      string name = LocalResources.GetString("CountColumnName");
      while (true)
      {
        bool bFound = false;
        foreach (IDxColumn2 column in this)
        {
          if (null == column)
          {
            continue;
          }

          if (0 == string.Compare(column.DisplayName, name, false))
          {
            bFound = true;
            break;
          }
        }

        if (!bFound)
        {
          return name;
        }

        string space = " ";
        name = space + name + space;
      }
    }

    /// <summary>
    /// 获取不重复的外部列显示名称
    /// </summary>
    /// <param name="strOldName">原始名称</param>
    /// <returns>显示名称</returns>
    private string GetExternalNewColDispName(string strOldName)
    {
      // Keeps the old name if it is free; otherwise tries name plus suffix, then name plus 2 plus
      // suffix, name plus 3 plus suffix and so on, with the suffix taken from resources.
      string name = strOldName;
      bool bFound = false;
      foreach (IDxColumn2 column in this)
      {
        if (null == column)
        {
          continue;
        }

        if (0 == string.Compare(column.DisplayName, name, false))
        {
          bFound = true;
          break;
        }
      }

      if (!bFound)
      {
        return name;
      }

      string suffix = LocalResources.GetString("ExternalColumnName.Suffix");
      name = strOldName + suffix;
      int nNumber = 2;
      while (true)
      {
        bFound = false;
        foreach (IDxColumn2 column in this)
        {
          if (null == column)
          {
            continue;
          }

          if (0 == string.Compare(column.DisplayName, name, false))
          {
            bFound = true;
            break;
          }
        }

        if (!bFound)
        {
          return name;
        }

        name = strOldName + nNumber.ToString() + suffix;
        nNumber = nNumber + 1;
      }
    }

    /// <summary>
    /// 获取调度的格式
    /// </summary>
    /// <param name="strExpression">表达式</param>
    /// <param name="UniqueCols">引用的列</param>
    /// <returns>调度后的格式</returns>
    private string GetFormatString(string strExpression, List<string> UniqueCols)
    {
      // Replaces each name, bounded by \b, with its placeholder, in list order. Names go into the
      // regex as they are.
      string strSeparator = "\n";
      strExpression = strSeparator + strExpression + strSeparator;
      int nIndex = 0;
      foreach (string colName in UniqueCols)
      {
        string boundary = "\\b";
        Regex regex = new Regex(boundary + colName + boundary);
        strExpression = regex.Replace(strExpression, "{" + nIndex.ToString() + "}");
        nIndex = nIndex + 1;
      }

      return strExpression;
    }

    /// <summary>
    /// 获取新的公式列名
    /// </summary>
    /// <returns>新的公式列名</returns>
    private string GetNewFormulaColName()
    {
      string prefix = "Formula_";
      int nNumber = 0;
      string name = prefix + nNumber.ToString();
      while (this.IndexOf(name) != -1)
      {
        nNumber = nNumber + 1;
        name = prefix + nNumber.ToString();
      }

      return name;
    }

    /// <summary>
    /// 获取特定的行的哈希值
    /// </summary>
    /// <param name="dr">特定的行</param>
    /// <returns>哈希值</returns>
    private string GetRowHashCode(System.Data.DataRow dr)
    {
      // Key for grouping identical rows: the values of the columns that are not internal, count,
      // Sum-combined or formula columns, in column order, each followed by U+0001. An empty value,
      // DBNull included, is written as U+0007. Reading a row marked Deleted throws, so callers
      // first expand or skip such rows.
      string hash = "";
      if (null == dr || null == this.m_ColLists)
      {
        return hash;
      }

      for (int i = 0; i < this.m_ColLists.Count; i++)
      {
        IDxColumn2 column = this.m_ColLists[i];
        if (null != column && (column.Flags & DxColumnFlags.InternalUse) == 0 && (column.Flags & DxColumnFlags.Count) == 0 && column.CombineMode != DxCombineMode.Sum && !this.IsFormulaCol(column.GlobalName))
        {
          string value = dr[column.GlobalName].ToString();
          hash = hash + (string.IsNullOrEmpty(value) ? "\u0007" : value) + "\u0001";
        }
      }

      return hash;
    }

    /// <summary>
    /// 处理相同的行
    /// </summary>
    /// <param name="removelist">删除列表</param>
    /// <param name="sumdict">求和字典</param>
    private void HandleIdenticalRows(List<int> removelist, Dictionary<string, Hashtable> sumdict)
    {
      // Groups raw rows by GetRowHashCode. The first row of each group is kept, later rows go to
      // removelist, and every row of a group gets the group size as its count. Example: keys A, B,
      // A give removelist [2] and counts 2, 1, 2.
      int nCountIndex = this.GetCountColIndex();
      if (nCountIndex == -1)
      {
        return;
      }

      string countColName = this[nCountIndex].GlobalName;
      Hashtable groups = new Hashtable(this.RawReportData.Rows.Count);
      for (int i = 0; i < this.RawReportData.Rows.Count; i++)
      {
        System.Data.DataRow row = this.RawReportData.Rows[i];
        string hash = this.GetRowHashCode(row);
        if (!groups.ContainsKey(hash))
        {
          groups[hash] = new List<int>();
        }
        else
        {
          removelist.Add(i);
        }

        List<int> indices = groups[hash] as List<int>;
        if (indices != null)
        {
          indices.Add(i);
        }
      }

      foreach (string hash in groups.Keys)
      {
        List<int> indices = groups[hash] as List<int>;
        if (indices == null || indices.Count == 0)
        {
          continue;
        }

        foreach (int rowIndex in indices)
        {
          this.RawReportData.Rows[rowIndex][countColName] = indices.Count;
        }

        // sumdict gets an entry for every group, empty for groups of one; PrepareForExternalLink
        // passes null and gets the counts only.
        if (sumdict != null)
        {
          Hashtable sums = new Hashtable();
          sumdict.Add(hash, sums);
          if (indices.Count != 1)
          {
            foreach (int rowIndex in indices)
            {
              this.AddOneRowToSum(sums, this.RawReportData.Rows[rowIndex]);
            }
          }
        }
      }

      // Formulas that use the count column are refreshed for the new counts.
      this.UpdateFormualColsWithCount();
    }

    /// <summary>
    /// 初始化表格
    /// </summary>
    /// <param name="extractedData">选出的数据</param>
    /// <param name="selectedTypesAndProperties">选出的列</param>
    private void InitDxReport(System.Data.DataTable extractedData, List<IDxTypeDescriptor> selectedTypesAndProperties)
    {
      if (null == extractedData)
      {
        throw new System.ArgumentNullException();
      }

      if (null == selectedTypesAndProperties)
      {
        throw new System.ArgumentNullException();
      }

      this.InitTypePropertySet(selectedTypesAndProperties);
      this.PopulateDxReport(extractedData);
    }

    /// <summary>
    /// 初始化列
    /// </summary>
    /// <param name="selectedTypesAndProperties">选择的列</param>
    private void InitTypePropertySet(List<IDxTypeDescriptor> selectedTypesAndProperties)
    {
      // A null list only makes sure the tables exist.
      if (null == selectedTypesAndProperties)
      {
        if (null == m_selectedTypeAndProperties)
        {
          m_selectedTypeAndProperties = new List<IDxTypeDescriptor>();
        }

        if (null == m_propNameDescriptor)
        {
          m_propNameDescriptor = new Dictionary<string, IDxPropertyDescriptor>();
        }

        return;
      }

      // These static tables change for all reports, not just this one. Each property's descriptor
      // is stored under its global name, so a name repeated across types keeps the last
      // descriptor.
      m_selectedTypeAndProperties = selectedTypesAndProperties;
      if (null == m_propNameDescriptor)
      {
        m_propNameDescriptor = new Dictionary<string, IDxPropertyDescriptor>();
      }
      else
      {
        m_propNameDescriptor.Clear();
      }

      foreach (IDxTypeDescriptor typeDescriptor in m_selectedTypeAndProperties)
      {
        foreach (KeyValuePair<string, IDxPropertyDescriptor> pair in typeDescriptor.PropertyMap)
        {
          m_propNameDescriptor[pair.Value.GlobalName] = pair.Value;
        }
      }
    }

    /// <summary>
    /// 合并外部表格
    /// </summary>
    /// <param name="mergeSetting">合并设置</param>
    /// <returns>布尔值表示是否合并成功</returns>
    private bool MergeTable(MergeSetting mergeSetting)
    {
      // The setting's table is generated on demand; a missing or empty table gives false before
      // anything changes.
      System.Data.DataTable mergingTable = mergeSetting.MergingTable;
      if (null == mergingTable)
      {
        mergeSetting.GenerateTable();
        mergingTable = mergeSetting.MergingTable;
        if (null == mergingTable)
        {
          return false;
        }
      }

      if (null == mergingTable.Rows || mergingTable.Rows.Count == 0)
      {
        return false;
      }

      List<string> additionalCols = mergeSetting.AdditionalCols;
      string extractedKey = mergeSetting.ExtractedDataKey;
      string externalKey = mergeSetting.ExternalDataKey;
      bool bCaseSensitive = mergeSetting.IsCaseSensitive;
      bool bTrimSpace = mergeSetting.IsTrimSpace;
      // The untouched table copy and a snapshot of the report before the link are stored in the
      // new setting; RemovePreviousLink restores from that snapshot.
      System.Data.DataTable mergingCopy = mergingTable.Copy();
      DxReport reportCopy = this.CreateCopy();
      System.Data.DataTable rawTable = this.RawReportData;
      System.Data.DataTable externalTable = mergingTable;
      try
      {
        // Setting the primary key throws if the external key has duplicate or null values, so such
        // tables are refused with false, as is a missing extracted-key column.
        mergingTable.PrimaryKey = new System.Data.DataColumn[] { mergingTable.Columns[externalKey] };
        if (rawTable.Columns[extractedKey] == null)
        {
          return false;
        }
      }
      catch (System.Exception)
      {
        return false;
      }

      // Pruning and renaming act on the setting's own table: columns other than the key and the
      // requested additional columns are removed, comparing names case-sensitively.
      List<string> removeCols = new List<string>();
      foreach (System.Data.DataColumn column in externalTable.Columns)
      {
        if (string.Compare(column.ColumnName, externalKey, false) == 0)
        {
          continue;
        }

        bool bRemove = true;
        foreach (string additional in additionalCols)
        {
          if (string.Compare(additional, column.ColumnName, false) == 0)
          {
            bRemove = false;
            break;
          }
        }

        if (bRemove)
        {
          removeCols.Add(column.ColumnName);
        }
      }

      foreach (string colName in removeCols)
      {
        externalTable.Columns.Remove(externalTable.Columns[colName]);
      }

      externalTable.CaseSensitive = bCaseSensitive;
      string keyName = extractedKey;
      string renamedCol = "";
      // An external column already named like the extracted key is renamed with the suffix, or a
      // numbered suffix, so that the external key can take that name. Both are renamed back after
      // matching.
      if (string.Compare(extractedKey, externalKey, false) != 0 && externalTable.Columns[extractedKey] != null)
      {
        string suffix = LocalResources.GetString("ExternalColumnName.Suffix");
        if (externalTable.Columns[extractedKey + suffix] == null)
        {
          renamedCol = extractedKey + suffix;
        }
        else
        {
          int nNumber = 2;
          while (externalTable.Columns[extractedKey + nNumber.ToString() + suffix] != null)
          {
            nNumber = nNumber + 1;
          }

          renamedCol = extractedKey + nNumber.ToString() + suffix;
        }

        externalTable.Columns[extractedKey].ColumnName = renamedCol;
      }

      externalTable.Columns[externalKey].ColumnName = extractedKey;
      // The link is made inside a persistent operation, so collapsed rows are expanded first and
      // are linked too.
      bool bBegined = this.BeginDataTablePersistentOperation();
      this.PrepareForExternalLink(extractedKey);
      Hashtable colMap = new Hashtable();
      foreach (System.Data.DataColumn column in externalTable.Columns)
      {
        if (0 == string.Compare(column.ColumnName, keyName, false))
        {
          colMap[keyName] = keyName;
        }
        else
        {
          // Each kept external column gets a new raw column with the default name DataTable gives
          // an empty name (Column1, Column2 and so on); colMap maps the external name to that
          // name.
          string newName = rawTable.Columns.Add("", column.DataType).ColumnName;
          DxColumn2 dxColumn = this.CreateDxColumn2();
          dxColumn.DisplayName = this.GetExternalNewColDispName(column.ColumnName);
          dxColumn.GlobalName = newName;
          this.SetFormatInfo(dxColumn, column);
          dxColumn.Flags = DxColumnFlags.ExternalLinkCol;
          this.m_ColLists.Add(dxColumn);
          colMap[column.ColumnName] = newName;
        }
      }

      IDxColumn2 keyColumn = this[this.IndexOf(keyName)];
      keyColumn.Flags = keyColumn.Flags | DxColumnFlags.ExternalLinkCol;
      bool bMatched = false;
      // Each external row is matched against all raw rows with the same key. When several external
      // rows match one raw row, the values of the later one remain.
      foreach (System.Data.DataRow externalRow in externalTable.Rows)
      {
        System.Data.DataRow[] rows = DxReport.GetMatchedRows(rawTable, keyName, keyName, externalRow, bTrimSpace);
        if (rows != null && rows.Length != 0)
        {
          bMatched = true;
          this.UpdateRows(rows, colMap, keyName, rawTable, externalTable, externalRow);
        }
      }

      // Formatted-key matching runs only if no external row matched exactly.
      if (!bMatched)
      {
        foreach (System.Data.DataRow externalRow in externalTable.Rows)
        {
          System.Data.DataRow[] rows = DxReport.GetMatchedRowsWithFormat(rawTable, keyName, keyName, externalRow, bTrimSpace, (DxColumn2)this[this.IndexOf(keyName)]);
          if (rows != null && rows.Length != 0)
          {
            bMatched = true;
            this.UpdateRows(rows, colMap, keyName, rawTable, externalTable, externalRow);
          }
        }
      }

      rawTable.AcceptChanges();
      if (bBegined)
      {
        this.EndDataTablePersistentOperation();
      }

      externalTable.Columns[keyName].ColumnName = externalKey;
      if (renamedCol.Length != 0)
      {
        externalTable.Columns[renamedCol].ColumnName = keyName;
      }

      // When the key was also requested as an additional column, the key column shows the external
      // key's name.
      if (additionalCols.IndexOf(externalKey) >= 0)
      {
        int nKeyIndex = this.IndexOf(keyName);
        this[nKeyIndex].DisplayName = externalKey;
      }

      if (this.m_MergeSettingList == null)
      {
        this.m_MergeSettingList = new List<MergeSetting>();
      }

      MergeSetting newSetting = new MergeSetting();
      newSetting.Report = reportCopy;
      newSetting.MergingTable = mergingCopy;
      newSetting.IsCaseSensitive = bCaseSensitive;
      newSetting.IsTrimSpace = bTrimSpace;
      newSetting.ExternalDataKey = externalKey;
      newSetting.ExtractedDataKey = extractedKey;
      newSetting.AdditionalCols = additionalCols;
      if (null != mergeSetting)
      {
        newSetting.UseTopRowAsColName = mergeSetting.UseTopRowAsColName;
        newSetting.DataLinkHandle = mergeSetting.DataLinkHandle;
      }

      // Returns true even when no rows matched; the link columns then stay empty.
      this.m_MergeSettingList.Add(newSetting);
      return true;
    }

    /// <summary>
    /// 准备外链
    /// </summary>
    /// <param name="strKey">关键列名</param>
    private void PrepareForExternalLink(string strKey)
    {
      List<int> removeList = new List<int>();
      int nIndex = this.IndexOf(strKey);
      // When the key is the count column, or a formula column that reads it, counts are recomputed
      // while the report is in aggregate mode. No sums are gathered, and the removal list is
      // discarded.
      if (this.IsCountCol(nIndex) || this.IsFormulaCol(nIndex) && this[nIndex] != null && this[nIndex].Formula != null && this.ParseColNames(this[nIndex].Formula) != null && this.GetCountColIndex() >= 0 && this.ParseColNames(this[nIndex].Formula).Contains(this[this.GetCountColIndex()].GlobalName))
      {
        if (this.m_bInAggregateMode)
        {
          this.HandleIdenticalRows(removeList, null);
        }
      }
    }

    /// <summary>
    /// 刷新页脚
    /// </summary>
    /// <param name="tbl">列与页脚方式的对照表</param>
    private void RefreshAllFooters(Hashtable tbl)
    {
      // Footers are added back in column order for the columns still in the report; entries for
      // removed columns are ignored.
      if (null == tbl || tbl.Count == 0)
      {
        return;
      }

      foreach (IDxColumn2 column in this)
      {
        if (tbl.ContainsKey(column))
        {
          this.AddFooter(this.IndexOf(column), (DxSubTotalMode)tbl[column]);
        }
      }
    }

    /// <summary>
    /// 刷新原始表格数据
    /// </summary>
    /// <param name="rawTable">原始表</param>
    /// <param name="bIsRawTable">是否是原始表</param>
    private void RefreshReportUse(System.Data.DataTable rawTable, bool bIsRawTable)
    {
      // Makes this report's raw table follow rawTable. New columns get descriptors, and columns it
      // lacks are deleted through ValidateBeforeColDeleted, except count and formula columns.
      // Changed types are applied, and the rows are replaced with rawTable's rows at a count of 1
      // before the formulas are recomputed.
      List<string> addedCols = new List<string>();
      List<string> removedCols = new List<string>();
      System.Data.DataTable reportData = this.RawReportData;
      foreach (System.Data.DataColumn column in rawTable.Columns)
      {
        if (reportData.Columns[column.ColumnName] == null)
        {
          addedCols.Add(column.ColumnName);
        }
      }

      foreach (System.Data.DataColumn column in reportData.Columns)
      {
        IDxColumn2 dxColumn = this[this.IndexOf(column.ColumnName)];
        if (null == dxColumn)
        {
          throw new System.ArgumentException();
        }

        if ((dxColumn.Flags & DxColumnFlags.Count) == 0 && (dxColumn.Flags & DxColumnFlags.Formula) == 0 && rawTable.Columns[column.ColumnName] == null)
        {
          removedCols.Add(column.ColumnName);
        }
      }

      bool bBegined = this.BeginDataTablePersistentOperation();
      foreach (string colName in removedCols)
      {
        int nIndex = this.IndexOf(colName);
        IDxColumn2 dxColumn = this[nIndex];
        this.ValidateBeforeColDeleted(nIndex);
        this.m_ColLists.Remove(dxColumn);
      }

      // Rows are cleared before any type changes, since a DataColumn's DataType cannot be changed
      // once the table holds data.
      this.RawReportData.Rows.Clear();
      foreach (System.Data.DataColumn column in rawTable.Columns)
      {
        System.Data.DataColumn existing = reportData.Columns[column.ColumnName];
        if (existing != null && existing.DataType != column.DataType)
        {
          existing.DataType = column.DataType;
          IDxColumn2 dxColumn = this[this.IndexOf(column.ColumnName)];
          if (dxColumn != null)
          {
            this.SetFormatInfo(dxColumn as DxColumn2, existing);
          }
        }
      }

      foreach (string colName in addedCols)
      {
        System.Data.DataColumn column = rawTable.Columns[colName];
        if (null == column)
        {
          continue;
        }

        this.RawReportData.Columns.Add(colName, column.DataType).Caption = column.Caption;
        DxColumn2 dxColumn = this.CreateDxColumn2();
        if (column.Caption != null && column.Caption.Length > 0)
        {
          dxColumn.DisplayName = column.Caption;
        }
        else
        {
          dxColumn.DisplayName = colName;
        }

        dxColumn.GlobalName = colName;
        this.SetFormatInfo(dxColumn, column);
        this.SetFlagForInternalColumn(dxColumn);
        this.m_ColLists.Add(dxColumn);
      }

      // Counts are set only when the count column still exists in the raw table.
      string countColName = string.Empty;
      int nCountIndex = this.GetCountColIndex();
      if (nCountIndex >= 0 && this.RawReportData.Columns.IndexOf(this[nCountIndex].GlobalName) >= 0)
      {
        countColName = this[nCountIndex].GlobalName;
      }

      foreach (System.Data.DataRow sourceRow in rawTable.Rows)
      {
        System.Data.DataRow newRow = this.RawReportData.NewRow();
        foreach (System.Data.DataColumn column in rawTable.Columns)
        {
          newRow[column.ColumnName] = sourceRow[column];
        }

        if (countColName != string.Empty)
        {
          newRow[countColName] = 1;
        }

        this.RawReportData.Rows.Add(newRow);
      }

      this.UpdateFormulaColumns();
      this.RawReportData.AcceptChanges();
      if (bBegined)
      {
        this.EndDataTablePersistentOperation();
      }
    }

    /// <summary>
    /// 刷新表格
    /// </summary>
    /// <param name="Report">原始表格</param>
    /// <param name="bUpdateExternalLinkCols">是否刷新外部链接列</param>
    private void RefreshReportUse(DxReport Report, bool bUpdateExternalLinkCols)
    {
      if (null == Report)
      {
        return;
      }

      // The operation on Report expands its collapsed rows so all of them are copied; the second
      // call finds the operation open and returns false.
      bool bFirstBegined = Report.BeginDataTablePersistentOperation();
      bool bSecondBegined = Report.BeginDataTablePersistentOperation();
      if (bUpdateExternalLinkCols)
      {
        // Flags and display names from Report are copied to the columns the two reports share
        // before the data is refreshed; afterwards, link columns take Report's display names.
        foreach (DxColumn2 column in Report)
        {
          if (null == column)
          {
            continue;
          }

          int nIndex = this.IndexOf(column.GlobalName);
          if (nIndex >= 0 && this[nIndex] != null)
          {
            this[nIndex].Flags = column.Flags;
            this[nIndex].DisplayName = column.DisplayName;
          }
        }
      }

      this.RefreshReportUse(Report.RawReportData, false);
      if (bUpdateExternalLinkCols)
      {
        foreach (IDxColumn2 column in this)
        {
          if (null == column)
          {
            continue;
          }

          if ((column.Flags & DxColumnFlags.ExternalLinkCol) != 0)
          {
            int nIndex = Report.IndexOf(column.GlobalName);
            column.DisplayName = Report[nIndex].DisplayName;
          }
        }
      }

      if (bSecondBegined)
      {
        Report.EndDataTablePersistentOperation();
      }

      if (bFirstBegined)
      {
        Report.EndDataTablePersistentOperation();
      }
    }

    /// <summary>
    /// 移除所有页脚
    /// </summary>
    /// <returns>列与原页脚方式的对照表</returns>
    private Hashtable RemoveAllColumnsFooter()
    {
      // Returns each column that had a footer, together with its mode. The footers are removed
      // only when a raw table exists, and RefreshAllFooters takes this map to put them back.
      Hashtable footers = new Hashtable();
      foreach (IDxColumn2 column in this)
      {
        if (null == column)
        {
          continue;
        }

        if (column.SubTotalMode != DxSubTotalMode.None)
        {
          footers[column] = column.SubTotalMode;
          if (this.m_rawReportTable != null)
          {
            this.RemoveFooter(this.IndexOf(column));
          }
        }
      }

      return footers;
    }

    /// <summary>
    /// 移除引用了指定列的公式列
    /// </summary>
    /// <param name="col">被引用的列</param>
    private void RemoveRelatedColsForCol(IDxColumn2 col)
    {
      if (null == col)
      {
        return;
      }

      List<string> formulaCols = new List<string>();
      foreach (IDxColumn2 column in this)
      {
        if (null == column)
        {
          continue;
        }

        if ((column.Flags & DxColumnFlags.Formula) != 0)
        {
          formulaCols.Add(column.GlobalName);
        }
      }

      foreach (string formulaCol in formulaCols)
      {
        // A formula that referred to one removed before it has gone with that one already.
        int nIndex = this.IndexOf(formulaCol);
        if (nIndex < 0)
        {
          continue;
        }

        string formula = this[nIndex].Formula;
        List<string> names = this.ParseColNames(formula);
        string globalName = col.GlobalName;
        if (names != null && names.IndexOf(globalName) >= 0)
        {
          // RemoveFormulaCol calls back into this method for the formula it removes, so formulas
          // built on one another are removed together.
          this.RemoveFormulaCol(this.IndexOf(formulaCol));
        }
      }
    }

    /// <summary>
    /// 替换排序字符串中的列
    /// </summary>
    /// <param name="strSort">排序字符串</param>
    /// <param name="strName">要替换的列名</param>
    /// <param name="strReplace">替换成的字符串</param>
    /// <returns>替换后的字符串</returns>
    private static string ReplaceColFromSortString(string strSort, string strName, string strReplace)
    {
      // Replaces "name ASC" or "name DESC" with strReplace and tidies the commas. Examples of
      // removing B: "A ASC,B DESC,C ASC" gives "A ASC,C ASC"; "A ASC,B DESC" gives "A ASC"; "B
      // DESC,A ASC" gives "A ASC".
      string replaced = new Regex(string.Format("\\b{0} (ASC|DESC)\\b", strName)).Replace(strSort, strReplace);
      if (null == replaced)
      {
        return null;
      }

      string result = replaced.Replace(",,", ",");
      if (result != null && result.Length > 0)
      {
        if (result[0] == ',')
        {
          result = result.Remove(0, 1);
        }

        if (result[result.Length - 1] == ',')
        {
          result = result.Remove(result.Length - 1, 1);
        }
      }

      return result;
    }

    /// <summary>
    /// 把内部列设为内部使用
    /// </summary>
    /// <param name="dxColumn">要设置的列</param>
    private void SetFlagForInternalColumn(DxColumn2 dxColumn)
    {
      if (null == dxColumn)
      {
        return;
      }

      // Makes InternalUse the only flag, which keeps these two fixed columns out of the final
      // table and out of show-all.
      if (dxColumn.GlobalName == "AcDxHandleData" || dxColumn.GlobalName == "AcDxObjectTypeGlobalName")
      {
        dxColumn.Flags = DxColumnFlags.InternalUse;
      }
    }

    /// <summary>
    /// 设定格式信息
    /// </summary>
    /// <param name="fi">格式信息</param>
    /// <param name="col">数据列</param>
    private void SetFormatInfo(FormatInfo fi, System.Data.DataColumn col)
    {
      if (null == col)
      {
        return;
      }

      // The data type first follows the column's type. A descriptor, found under the column name
      // or, for a renamed column, under its original name, overrides it with the property's type
      // and unit.
      fi.DataType = this.GetAcadDataType(col.DataType);
      DxPropertyDescriptor descriptor = null;
      IDxPropertyDescriptor propDescriptor = null;
      if (m_propNameDescriptor.TryGetValue(col.ColumnName, out propDescriptor))
      {
        descriptor = propDescriptor as DxPropertyDescriptor;
        if (descriptor != null)
        {
          fi.UnitType = descriptor.UnitType;
          fi.DataType = this.GetAcadDataType(descriptor.PropertyType);
        }
      }
      else if (this.GlobalNameColumnNamePair.ContainsValue(col.ColumnName))
      {
        foreach (string globalName in this.GlobalNameColumnNamePair.Keys)
        {
          if (null == globalName)
          {
            continue;
          }

          if (this.GlobalNameColumnNamePair[globalName] as string == col.ColumnName)
          {
            if (!m_propNameDescriptor.TryGetValue(globalName, out propDescriptor))
            {
              break;
            }

            descriptor = propDescriptor as DxPropertyDescriptor;
            if (descriptor == null)
            {
              break;
            }

            fi.UnitType = descriptor.UnitType;
            fi.DataType = this.GetAcadDataType(descriptor.PropertyType);
            break;
          }
        }
      }

      // Double columns get "%au5" for angles, "%lu6" for distance, area and volume, and "%lu2"
      // otherwise or when there is no descriptor; other types keep whatever Format already held.
      if (fi.DataType == EvnoTec.ZaldeLix.DatabaseServices.DataType.Double)
      {
        if (descriptor != null)
        {
          if (descriptor.UnitType == EvnoTec.ZaldeLix.DatabaseServices.UnitType.Angle || descriptor.UnitType == EvnoTec.ZaldeLix.DatabaseServices.UnitType.AngleNotTransformed)
          {
            fi.Format = "%au5";
          }
          else if (descriptor.UnitType == EvnoTec.ZaldeLix.DatabaseServices.UnitType.Distance || descriptor.UnitType == EvnoTec.ZaldeLix.DatabaseServices.UnitType.Area || descriptor.UnitType == EvnoTec.ZaldeLix.DatabaseServices.UnitType.Volume)
          {
            fi.Format = "%lu6";
          }
          else
          {
            fi.Format = "%lu2";
          }
        }
        else
        {
          fi.Format = "%lu2";
        }
      }
    }

    /// <summary>
    /// 设定列的格式信息
    /// </summary>
    /// <param name="dxColumn">要定制的列</param>
    /// <param name="col">数据列</param>
    private void SetFormatInfo(DxColumn2 dxColumn, System.Data.DataColumn col)
    {
      if (null == dxColumn)
      {
        return;
      }

      // The format info is read, changed and assigned back through the property, so the column's
      // setter receives the new format.
      FormatInfo formatInfo = dxColumn.OriginalFormatInfo;
      this.SetFormatInfo(formatInfo, col);
      dxColumn.OriginalFormatInfo = formatInfo;
    }

    /// <summary>
    /// 把显示名称同步到合并设置保存的报表
    /// </summary>
    private void UpdateAllDxReports()
    {
      // Copies the display names of columns that are not link columns into each link snapshot
      // report.
      List<MergeSetting> settings = this.m_MergeSettingList;
      if (settings == null)
      {
        return;
      }

      foreach (MergeSetting setting in settings)
      {
        if (null == setting)
        {
          continue;
        }

        foreach (IDxColumn2 column in setting.Report)
        {
          if (null == column)
          {
            continue;
          }

          int nIndex = this.IndexOf(column.GlobalName);
          if (nIndex >= 0 && this[nIndex] != null && (this[nIndex].Flags & DxColumnFlags.ExternalLinkCol) == 0)
          {
            column.DisplayName = this[nIndex].DisplayName;
          }
        }
      }
    }

    /// <summary>
    /// 更新引用数目列的公式列
    /// </summary>
    private void UpdateFormualColsWithCount()
    {
      // Only formulas that name AcDxCount literally are recomputed, and only those whose column
      // exists in the raw table.
      foreach (IDxColumn2 column in this)
      {
        if ((column.Flags & DxColumnFlags.Formula) != 0 && this.RawReportData.Columns.IndexOf(column.GlobalName) >= 0 && this.ParseColNames(column.Formula).Contains("AcDxCount"))
        {
          this.EvaluateFormulaCol(column.GlobalName);
        }
      }
    }

    /// <summary>
    /// 更新引用求和列的公式列
    /// </summary>
    private void UpdateFormualColsWithSummedCol()
    {
      if (null == this.RawReportData || null == this.RawReportData.Columns)
      {
        return;
      }

      foreach (IDxColumn2 column in this)
      {
        if (null == column)
        {
          continue;
        }

        if ((column.Flags & DxColumnFlags.Formula) != 0 && this.RawReportData.Columns.IndexOf(column.GlobalName) >= 0)
        {
          List<string> names = this.ParseColNames(column.Formula);
          foreach (string name in names)
          {
            int nIndex = this.IndexOf(name);
            if (nIndex >= 0 && this[nIndex].CombineMode == DxCombineMode.Sum)
            {
              this.EvaluateFormulaCol(column.GlobalName);
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// 更新所有公式列
    /// </summary>
    private void UpdateFormulaColumns()
    {
      // When nested inside another operation, Begin returns false, and the caller's End does the
      // collapsing.
      bool bBegined = this.BeginDataTablePersistentOperation();
      foreach (IDxColumn2 column in this)
      {
        if (null == column)
        {
          continue;
        }

        if ((column.Flags & DxColumnFlags.Formula) != 0)
        {
          this.EvaluateFormulaCol(column.GlobalName);
        }
      }

      if (bBegined)
      {
        this.EndDataTablePersistentOperation();
      }
    }

    /// <summary>
    /// 用外部行的数据更新匹配的行
    /// </summary>
    /// <param name="rows">匹配的行</param>
    /// <param name="ht">外部列名与内部列名的对照表</param>
    /// <param name="strKey">关键列名</param>
    /// <param name="ExtractedDt">提取的表格</param>
    /// <param name="ExternalDt">外部的表格</param>
    /// <param name="row">外部数据行</param>
    private void UpdateRows(System.Data.DataRow[] rows, Hashtable ht, string strKey, System.Data.DataTable ExtractedDt, System.Data.DataTable ExternalDt, System.Data.DataRow row)
    {
      // Copies each non-key external column into the mapped raw column of every matched row,
      // converted to that column's type; a value that will not convert becomes DBNull.
      for (int i = 0; i < rows.Length; i++)
      {
        System.Data.DataRow target = rows[i];
        if (null == target)
        {
          continue;
        }

        foreach (System.Data.DataColumn column in ExternalDt.Columns)
        {
          if (null == column)
          {
            continue;
          }

          if (string.Compare(column.ColumnName, strKey, false) == 0)
          {
            continue;
          }

          object value = null;
          string targetName = ht[column.ColumnName] as string;
          try
          {
            if (null != ExtractedDt && null != ExtractedDt.Columns[targetName])
            {
              value = System.Convert.ChangeType(row[column.ColumnName], ExtractedDt.Columns[targetName].DataType);
            }
          }
          catch (System.Exception)
          {
            value = System.DBNull.Value;
          }

          if (null == value)
          {
            value = System.DBNull.Value;
          }

          target[targetName] = value;
        }
      }
    }

    /// <summary>
    /// 删除列之前的清理
    /// </summary>
    /// <param name="nColIndex">要删除的列</param>
    private void ValidateBeforeColDeleted(int nColIndex)
    {
      IDxColumn2 column = this[nColIndex];
      if (null == column)
      {
        return;
      }

      // The column's own footer is removed before Begin, so the footers Begin saves and End
      // restores do not include it.
      this.RemoveFooter(nColIndex);
      bool bBegined = this.BeginDataTablePersistentOperation();
      this.RemoveFilter(nColIndex);
      this.RemoveRelatedColsForCol(column);
      if (null != this.RawReportData && null != this.RawReportData.Columns)
      {
        this.RawReportData.Columns.Remove(column.GlobalName);
        string globalName = column.GlobalName;
        // The column's entry is cut out of the sort spec, and the setter applies the rest to the
        // view again.
        this.SortSpecification = DxReport.ReplaceColFromSortString(this.SortSpecification, globalName, "");
        this.RawReportData.AcceptChanges();
        this.m_ColLists.Remove(column);
        if (bBegined)
        {
          this.EndDataTablePersistentOperation();
        }
      }
    }

    /// <summary>
    /// 验证列名
    /// </summary>
    /// <param name="rawTable">需要修改的列表</param>
    private void ValidateColumnNames(System.Data.DataTable rawTable)
    {
      if (null == rawTable)
      {
        return;
      }

      if (this.m_invalidColumnNames == null)
      {
        this.m_invalidColumnNames = new Hashtable();
      }

      List<string> columnNames = new List<string>();
      foreach (System.Data.DataColumn column in rawTable.Columns)
      {
        if (null == column)
        {
          continue;
        }

        columnNames.Add(column.ColumnName);
      }

      // Names with characters other than letters, digits, underscore and dot are renamed through
      // ChangeNameFor. Example: "Layer Name" becomes GlobalName1, which is recorded in the map.
      Regex invalidChars = new Regex("[^a-zA-Z_0-9.]");
      foreach (System.Data.DataColumn column in rawTable.Columns)
      {
        if (null == column)
        {
          continue;
        }

        if (invalidChars.Match(column.ColumnName).Success)
        {
          this.ChangeNameFor(rawTable, column.ColumnName);
        }
      }

      // Mapped names that are absent from this table still run through ChangeNameFor, which moves
      // aside a column already holding their generated name; those entries are then dropped below.
      List<string> keys = new List<string>();
      foreach (string key in this.m_invalidColumnNames.Keys)
      {
        if (!columnNames.Contains(key))
        {
          keys.Add(key);
        }
      }

      foreach (string key in keys)
      {
        if (invalidChars.Match(key).Success)
        {
          this.ChangeNameFor(rawTable, key);
        }
      }

      keys.Clear();
      foreach (string key in this.m_invalidColumnNames.Keys)
      {
        keys.Add(key);
      }

      foreach (string key in keys)
      {
        if (!columnNames.Contains(key))
        {
          this.m_invalidColumnNames.Remove(key);
        }
      }

      columnNames.Clear();
      // Names that differ only in case are split: of "Area" and "AREA", the later one is renamed
      // to a GlobalNameN.
      foreach (System.Data.DataColumn column in rawTable.Columns)
      {
        string upperName = column.ColumnName.ToUpper();
        if (columnNames.Contains(upperName))
        {
          this.ChangeNameFor(rawTable, column.ColumnName);
        }
        else
        {
          columnNames.Add(upperName);
        }
      }
    }

    /// <summary>
    /// 是否处于聚合模式
    /// </summary>
    public bool InAggregateMode
    {
      get { return this.m_bInAggregateMode; }
    }

    /// <summary>
    /// 是否多列排序
    /// </summary>
    public bool MultiSorted
    {
      get { return this.m_bMultiSorted; }
      set { this.m_bMultiSorted = value; }
    }

    /// <summary>
    /// 是否有小计行
    /// </summary>
    public virtual bool HasSubTotalRow
    {
      // True when a column has a footer mode; AddFooter and RemoveFooter rely on this to decide
      // whether the view's last row is a footer row.
      get
      {
        foreach (IDxColumn2 column in this)
        {
          if (column != null && column.SubTotalMode != DxSubTotalMode.None)
          {
            return true;
          }
        }

        return false;
      }
    }

    /// <summary>
    /// 是否合并相同的行
    /// </summary>
    public virtual bool GroupMatchingRows
    {
      get { return this.m_bGroupMatchingRows; }
      set { this.m_bGroupMatchingRows = value; }
    }

    /// <summary>
    /// 是否只读
    /// </summary>
    public virtual bool IsReadOnly
    {
      get { return false; }
    }

    /// <summary>
    /// 是否有隐藏列
    /// </summary>
    public bool HasHiddenCols
    {
      get { return false; }
    }

    /// <summary>
    /// 校验和
    /// </summary>
    public virtual int Checksum
    {
      get { return this.m_nCheckSum; }
    }

    /// <summary>
    /// 列数
    /// </summary>
    public virtual int Count
    {
      get
      {
        if (this.m_ColLists != null)
        {
          return this.m_ColLists.Count;
        }

        return 0;
      }
    }

    /// <summary>
    /// 小计行的下标，没有时返回-1
    /// </summary>
    public int SubTotalRowIndex
    {
      get
      {
        // The footer row is taken to be the view's last row.
        if (!this.HasSubTotalRow)
        {
          return -1;
        }

        if (null == this.m_rawReportTable)
        {
          return -1;
        }

        if (this.ReportView != null)
        {
          return this.ReportView.Count - 1;
        }

        return -1;
      }
    }

    /// <summary>
    /// 当前的合并设置
    /// </summary>
    public MergeSetting CurrentMergeSetting
    {
      // Returns the oldest link, while RemovePreviousLink removes the newest.
      get
      {
        List<MergeSetting> settings = this.m_MergeSettingList;
        if (null == settings || 0 == settings.Count)
        {
          return null;
        }

        return this.m_MergeSettingList[0];
      }
    }

    /// <summary>
    /// 排序字符串
    /// </summary>
    public virtual string SortSpecification
    {
      get
      {
        return this.m_strSort;
      }

      // Needs ReportView. When the spec differs from the view's sort, the view's sort is cleared
      // and then set. AutoSortReport sets the view directly, so a spec assigned afterwards differs
      // and replaces it.
      set
      {
        this.m_strSort = value;
        if (string.Compare(this.m_strSort, this.ReportView.Sort) != 0)
        {
          this.ReportView.Sort = "";
          this.ReportView.Sort = this.m_strSort;
        }
      }
    }

    /// <summary>
    /// 过滤表达式
    /// </summary>
    public string FilterExpression
    {
      get { return this.m_strFilter; }
      set { this.m_strFilter = value; }
    }

    /// <summary>
    /// 原始报表数据
    /// </summary>
    public virtual System.Data.DataTable RawReportData
    {
      // After deserialization, the raw table is rebuilt on first access with one column per
      // descriptor and no rows. The columns are string-typed unless the saved type list matches
      // the column count. With no columns, it stays null.
      get
      {
        if (null == this.m_rawReportTable && this.Count > 0)
        {
          this.CreateRawReportTable();
          foreach (IDxColumn2 column in this)
          {
            System.Data.DataColumn dataColumn = this.m_rawReportTable.Columns.Add(column.GlobalName);
            if (this.m_colTypes.Count == this.m_ColLists.Count)
            {
              dataColumn.DataType = this.m_colTypes[this.IndexOf(column)];
            }
          }

          this.m_rawReportTable.AcceptChanges();
        }

        return this.m_rawReportTable;
      }
    }

    /// <summary>
    /// 最终生成的报表
    /// </summary>
    public virtual System.Data.DataTable ReportTable
    {
      get { return this.m_finalTable; }
      set { this.m_finalTable = value; }
    }

    /// <summary>
    /// 对象显示名称对照
    /// </summary>
    public Dictionary<string, string> ObjectDisplayPair
    {
      get { return this.m_objectDisplayPair; }
      set { this.m_objectDisplayPair = value; }
    }

    /// <summary>
    /// 报表视图
    /// </summary>
    public TypeDataView ReportView
    {
      get { return this.m_rawReportView; }
    }

    /// <summary>
    /// 按下标获取列
    /// </summary>
    /// <param name="index">下标</param>
    /// <returns>列</returns>
    public virtual IDxColumn2 this[int index]
    {
      // List indexer: an index out of range throws ArgumentOutOfRangeException. The setter always
      // throws; columns change only through the editing methods.
      get { return this.m_ColLists[index]; }
      set { throw new System.Exception(); }
    }

    /// <summary>
    /// 全局名称与列名的对照表
    /// </summary>
    internal Hashtable GlobalNameColumnNamePair
    {
      // Keys are original raw names, and values are the generated names their columns carry.
      get { return this.m_invalidColumnNames; }
      set { this.m_invalidColumnNames = value; }
    }
  }
}
