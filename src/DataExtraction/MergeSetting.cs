/*
 * Stores options as public fields: two key names, an extra-column list, flags for trimming, case
 * and header row, a report, and a data link handle. Fields round-trip through ISerializable under
 * fixed key names, and case sensitivity is stored inverted as "bCaseInSensitive". MergingTable
 * builds its DataTable lazily: on a read with nothing cached, the instance GenerateTable parses
 * the hex handle, looks it up in the host's working database and calls the static GenerateTable,
 * which turns the link's TableContent into a typed DataTable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;
using System.Runtime.Serialization;
using System.Data;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    [Serializable]
    public partial class MergeSetting : ISerializable
    {
        public bool IsTrimSpace;
        public bool IsCaseSensitive;
        public bool UseTopRowAsColName;
        public DxReport Report;
        public string ExtractedDataKey;
        public string ExternalDataKey;
        public string DataLinkHandle;
        public List<string> AdditionalCols;
        /// <summary>
        /// Cached table; null means not built yet or the build produced nothing, and a null cache
        /// is rebuilt on the next MergingTable read.
        /// </summary>
        private DataTable m_mergeTable;

        public MergeSetting()
        {
        }

        protected MergeSetting(SerializationInfo info, StreamingContext context)
        {
            if (info != null)
            {
                this.ExtractedDataKey = SerializationUtil.GetString("strExtractedDataKey", info);
                this.ExternalDataKey = SerializationUtil.GetString("strExternalDataKey", info);
                this.DataLinkHandle = SerializationUtil.GetString("strHandle", info);
                this.AdditionalCols = SerializationUtil.GetStringList("AdditionalCols", info);
                // The stored flag is the inverse of the field: a stored true gives IsCaseSensitive
                // false. This must stay in step with the inversion in GetObjectData.
                bool caseInSensitive = SerializationUtil.GetBoolean("bCaseInSensitive", info) ? false : true;
                this.IsCaseSensitive = caseInSensitive;
                this.UseTopRowAsColName = SerializationUtil.GetBoolean("bTopRowAsColName", info);
                this.IsTrimSpace = SerializationUtil.GetBoolean("bTrimSpace", info);
                this.Report = SerializationUtil.GetReport("rpt", info);
            }
        }

        /// <summary>
        /// Does nothing when the handle is null or empty, there is no working database, or the id
        /// is null or invalid. Any System.Exception from the lookup or the build is swallowed,
        /// leaving the cache unchanged, but the parse below is outside that try, so non-hex text
        /// throws to the caller.
        /// </summary>
        public void GenerateTable()
        {
            if (this.DataLinkHandle != null && this.DataLinkHandle.Length != 0)
            {
                // The handle is stored as hex text.
                long num = long.Parse(this.DataLinkHandle, System.Globalization.NumberStyles.AllowHexSpecifier);
                // Example: the text "1A3F" parses to 6719.
                Handle handle = new Handle(num);
                Database workingDatabase = HostApplicationServices.WorkingDatabase;
                if (null != workingDatabase)
                {
                    try
                    {
                        ObjectId objectId = workingDatabase.GetObjectId(false, handle, 0);
                        if (!objectId.IsNull && objectId.IsValid)
                        {
                            this.m_mergeTable = GenerateTable(objectId, this.UseTopRowAsColName);
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// The data the data link brought in at its last update (updated first when it has none),
        /// as a table; with topRowAsColNames the first row names the columns, else they are
        /// named Column1, Column2, ... Columns whose values all convert to numbers are double.
        /// </summary>
        public static DataTable GenerateTable(ObjectId dataLinkId, bool topRowAsColNames)
        {
            Database db = dataLinkId.Database;
            if (null == db)
            {
                throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.NoDatabase);
            }
            TableContent content;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DataLink dataLink = (DataLink)tr.GetObject(dataLinkId, OpenMode.ForRead);
                // A link with no data yet is opened for write and updated from its source; the
                // commit below keeps that update.
                if (null == dataLink.LinkedData)
                {
                    dataLink.UpgradeOpen();
                    dataLink.Update(UpdateDirection.SourceToData, UpdateOption.None);
                }
                // Linked data that is not TableContent gives a null cast and so a null result.
                content = dataLink.LinkedData as TableContent;
                tr.Commit();
            }
            if (null == content)
            {
                return null;
            }
            DataTable table = new DataTable();
            // With a header row, row 0 only supplies names and data starts at row 1.
            int firstRow = topRowAsColNames ? 1 : 0;
            for (int c = 0; c < content.NumberOfColumns; c++)
            {
                string name = topRowAsColNames && content.NumberOfRows > 0 && null != content.GetValue(0, c) ? content.GetValue(0, c).ToString() : "";
                // Empty or repeated header names fall back to the position: headers "Id","Id" give
                // columns "Id" and "Column2".
                if (name.Length == 0 || table.Columns.Contains(name))
                {
                    name = "Column" + (c + 1).ToString();
                }
                // A column is double only if it has at least one data row and every data value is
                // non-null and parses with invariant culture; the loop stops at the first failure.
                // Example: "1.5","2" gives double, while "1,5" fails because Float allows no
                // thousands separator, making the column string.
                bool numeric = content.NumberOfRows > firstRow;
                for (int r = firstRow; r < content.NumberOfRows && numeric; r++)
                {
                    object value = content.GetValue(r, c);
                    double d;
                    numeric = null != value && double.TryParse(value.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d);
                }
                table.Columns.Add(name, numeric ? typeof(double) : typeof(string));
            }
            for (int r = firstRow; r < content.NumberOfRows; r++)
            {
                DataRow row = table.NewRow();
                for (int c = 0; c < content.NumberOfColumns; c++)
                {
                    object value = content.GetValue(r, c);
                    if (null == value)
                    {
                        // Since one null makes a column string, DBNull only lands in string
                        // columns.
                        row[c] = DBNull.Value;
                    }
                    else if (table.Columns[c].DataType == typeof(double))
                    {
                        // Parsed with the same style and culture as the check above, so each value
                        // here already passed it.
                        row[c] = double.Parse(value.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        row[c] = value.ToString();
                    }
                }
                table.Rows.Add(row);
            }
            // Marks the built rows Unchanged, so the table starts with no pending changes.
            table.AcceptChanges();
            return table;
        }

        /// <summary>
        /// Keys must match those the serialization constructor reads.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info != null)
            {
                info.AddValue("strExtractedDataKey", this.ExtractedDataKey);
                info.AddValue("strExternalDataKey", this.ExternalDataKey);
                info.AddValue("strHandle", this.DataLinkHandle);
                info.AddValue("AdditionalCols", this.AdditionalCols);
                // IsCaseSensitive true is written as "bCaseInSensitive" false, and the reverse.
                byte caseInSensitive = (byte)(this.IsCaseSensitive ? 0 : 1);
                info.AddValue("bCaseInSensitive", caseInSensitive != 0);
                info.AddValue("bTrimSpace", this.IsTrimSpace);
                info.AddValue("bTopRowAsColName", this.UseTopRowAsColName);
                info.AddValue("rpt", this.Report);
            }
        }
        /// <summary>
        /// The getter may still return null if the build did nothing; the setter replaces the
        /// cache, and setting null makes the next read rebuild it.
        /// </summary>
        public DataTable MergingTable
        {
            get
            {
                if (null == this.m_mergeTable)
                {
                    this.GenerateTable();
                }
                return this.m_mergeTable;
            }
            set
            {
                this.m_mergeTable = value;
            }
        }
    }
}
