/*
 * Holds two serializable settings objects: one for where and how extracted data is written (file
 * type and name, table style, title and cell styles, flags), and one for what is extracted (object
 * enumerators, drawings, property extractors, columns, flags, row filter, sort expression,
 * tracking table). Each implements ISerializable by writing named values in GetObjectData and
 * reading the same keys back in a protected constructor. Output settings save the table style only
 * by name and resolve it to an ObjectId in HostApplicationServices.WorkingDatabase when loaded, so
 * a working database must be available then. Extract settings fill in default enumerators,
 * extractors and flags when the stored values are missing.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;



namespace EvnoTec.ZaldeLix.DataExtraction
{
    [Serializable]
    public partial class DxOutputSettings : IDxOutputSettings, ISerializable
    {
        virtual public DxOuputFlags OuputFlags {
            get {
                return m_ouputFlags;
            }
            set {
                m_ouputFlags = value;
            }
        }
        virtual public AdoOutput.OutputType FileOutputType {
            get {
                return m_fileOutputType;
            }
            set {
                m_fileOutputType = value;
            }
        }
        virtual public ObjectId TableStyleId {
            get {
                return m_tableStyleId;
            }
            set {
                m_tableStyleId = value;
            }
        }
        virtual public bool ManuallySetupTable {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return m_manuallySetupTable;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                m_manuallySetupTable = value;
            }
        }
        virtual public bool UsePropertyNameAsColumnHeader {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return m_usePropertyNameAsColumnHeader;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                m_usePropertyNameAsColumnHeader = value;
            }
        }
        virtual public string FileName {
            get {
                return m_fileName;
            }
            set {
                m_fileName = value;
            }
        }
        virtual public string TableStyleName {
            get {
                return m_tableStyleName;
            }
            set {
                m_tableStyleName = value;
            }
        }
        virtual public string TableTitle {
            get {
                return m_tableTitle;
            }
            set {
                m_tableTitle = value;
            }
        }
        virtual public string TitleCellStyle {
            get {
                return m_titleCellStyle;
            }
            set {
                m_titleCellStyle = value;
            }
        }
        virtual public string HeaderCellStyle {
            get {
                return m_headerCellStyle;
            }
            set {
                m_headerCellStyle = value;
            }
        }
        virtual public string DataCellStyle {
            get {
                return m_dataCellStyle;
            }
            set {
                m_dataCellStyle = value;
            }
        }

        /// <summary>
        /// OuputFlags is not assigned here, so it keeps the enum's zero value, and both bool
        /// options start false.
        /// </summary>
        public DxOutputSettings()
        {
            m_fileName = "";
            m_fileOutputType = AdoOutput.OutputType.xls;
            m_tableStyleName = "";
            m_tableStyleId = ObjectId.Null;
            string str = "";
            m_tableTitle = str;
            m_titleCellStyle = str;
            m_headerCellStyle = str;
            m_dataCellStyle = str;
        }

        /// <summary>
        /// Every field first gets the same default as the public constructor and is then
        /// overwritten from info. The keys must match those written by GetObjectData.
        /// </summary>
        unsafe protected DxOutputSettings(SerializationInfo info, StreamingContext context)
        {
            m_fileName = "";
            AdoOutput.OutputType outputType = AdoOutput.OutputType.xls;
            m_fileOutputType = outputType;
            m_tableStyleName = "";
            ObjectId objectId = ObjectId.Null;
            m_tableStyleId = objectId;
            string str = "";
            m_tableTitle = str;
            m_titleCellStyle = str;
            m_headerCellStyle = str;
            m_dataCellStyle = str;
            // The flags were written as an int and are cast back to DxOuputFlags here.
            DxOuputFlags dxOuputFlag = (DxOuputFlags)SerializationUtil.GetFlagsValue("ouputFlags", info);
            m_ouputFlags = dxOuputFlag;
            m_fileName = SerializationUtil.GetString("fileName", info);
            m_fileOutputType = SerializationUtil.GetOutputType("fileOutputType", info);
            m_tableStyleName = SerializationUtil.GetString("tableStyleName", info);
            // Only the style name was stored, so the id has to be rebuilt by looking the name up
            // in the current working drawing's table style dictionary.
            Database workingDatabase = HostApplicationServices.WorkingDatabase;
            try
            {
                IDisposable disposable = null;
                ReadOnlyTransaction readOnlyTransaction = null;
                try
                {
                    readOnlyTransaction = new ReadOnlyTransaction(workingDatabase);
                    DBDictionary dBDictionary = null;
                    try
                    {
                        ObjectId tableStyleDictionaryId = workingDatabase.TableStyleDictionaryId;
                        dBDictionary = (DBDictionary)readOnlyTransaction.GetObject(tableStyleDictionaryId);
                        // If the name is not in the dictionary, the drawing's current table style
                        // is used instead of leaving ObjectId.Null.
                        if (!dBDictionary.Contains(this.m_tableStyleName))
                        {
                            ObjectId tablestyle = workingDatabase.Tablestyle;
                            this.m_tableStyleId = tablestyle;
                        }
                        else
                        {
                            this.m_tableStyleId = dBDictionary.GetAt(this.m_tableStyleName);
                        }
                    }
                    finally
                    {
                        // The dictionary and then the transaction are disposed in nested finally
                        // blocks, so both are released whether or not the lookup succeeds.
                        if (null != dBDictionary)
                        {
                            dBDictionary.Dispose();
                        }
                    }
                }
                finally
                {
                    if (null != readOnlyTransaction)
                    {
                        disposable = readOnlyTransaction as IDisposable;
                        disposable.Dispose();
                    }
                }
            }
            catch (System.Exception)
            {
                ObjectId tablestyle = workingDatabase.Tablestyle;
                this.m_tableStyleId = tablestyle;
            }
            // The remaining values are read by key after the style is resolved, so the order of
            // reads does not depend on the order in which they were written.
            m_manuallySetupTable = SerializationUtil.GetBool("manuallySetupTable", info);
            m_tableTitle = SerializationUtil.GetString("tableTitle", info);
            m_titleCellStyle = SerializationUtil.GetString("titleCellStyle", info);
            m_headerCellStyle = SerializationUtil.GetString("headerCellStyle", info);
            m_dataCellStyle = SerializationUtil.GetString("dataCellStyle", info);
            m_usePropertyNameAsColumnHeader = SerializationUtil.GetBool("usePropertyNameAsColumnHeader", info);
        }

        /// <summary>
        /// The table style is saved by name; the deserialization constructor finds it again in
        /// the working drawing.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The flags are stored as an int. m_tableStyleId is not written at all, because
            // loading rebuilds it from tableStyleName.
            info.AddValue("ouputFlags", (int)m_ouputFlags);
            info.AddValue("fileName", m_fileName);
            info.AddValue("fileOutputType", m_fileOutputType);
            info.AddValue("tableStyleName", m_tableStyleName);
            info.AddValue("manuallySetupTable", m_manuallySetupTable);
            info.AddValue("tableTitle", m_tableTitle);
            info.AddValue("titleCellStyle", m_titleCellStyle);
            info.AddValue("headerCellStyle", m_headerCellStyle);
            info.AddValue("dataCellStyle", m_dataCellStyle);
            info.AddValue("usePropertyNameAsColumnHeader", m_usePropertyNameAsColumnHeader);
        }

        private bool m_manuallySetupTable;
        private bool m_usePropertyNameAsColumnHeader;
        private string m_tableStyleName;
        private string m_fileName;
        private string m_tableTitle;
        private string m_titleCellStyle;
        private string m_headerCellStyle;
        private string m_dataCellStyle;
        private DxOuputFlags m_ouputFlags;
        private AdoOutput.OutputType m_fileOutputType;
        private ObjectId m_tableStyleId;
    }

    /// <summary>
    /// Settings describing what to extract. The field initializers below give every collection an
    /// empty starting value before either constructor body runs.
    /// </summary>
    [Serializable]
    internal class DxExtractSettings : IDxExtractSettings, ISerializable
    {
        virtual public IDxDwgObjectEnumerators DwgObjectEnumerators {
            get {
                return m_dwgObjectEnumerators;
            }
            set {
                m_dwgObjectEnumerators = value;
            }
        }
        virtual public IDxDrawingList Drawings {
            get {
                return m_dwgs;
            }
            set {
                m_dwgs = value;
            }
        }
        virtual public IDxPropertyExtractors Extractors {
            get {
                return m_extractors;
            }
            set {
                m_extractors = value;
            }
        }
        virtual public IDxColumns Columns {
            get {
                return m_columns;
            }
            set {
                m_columns = value;
            }
        }
        virtual public ExtractFlags ExtractFlags {
            get {
                return m_extractFlags;
            }
            set {
                m_extractFlags = value;
            }
        }
        virtual public IDxFilter RowFilter {
            get {
                return m_rowFilter;
            }
            set {
                m_rowFilter = value;
            }
        }
        virtual public string SortExpression {
            get {
                return m_sortExpression;
            }
            set {
                m_sortExpression = value;
            }
        }
        virtual public DataTable TrackingTable {
            get {
                return m_trackingTable;
            }
            set {
                m_trackingTable = value;
            }
        }

        /// <summary>
        /// The enumerator list from the initializer starts empty, so a new settings object
        /// enumerates block references by default. The empty extractor collection is replaced by
        /// DefaultPropertyExtractors.Extractors.
        /// </summary>
        public DxExtractSettings()
        {
            m_dwgObjectEnumerators.Add(new DxBlockReferenceEnumerator());
            m_extractors = DefaultPropertyExtractors.Extractors;
        }

        protected DxExtractSettings(SerializationInfo info, StreamingContext context)
        {
            // The as cast gives null when the stored value is missing or of another type. In that
            // case a fresh list with a block-reference enumerator is used, matching the public
            // constructor.
            m_dwgObjectEnumerators = SerializationUtil.GetValue("objects", typeof(DxDwgObjectEnumerators), info) as IDxDwgObjectEnumerators;
            if (m_dwgObjectEnumerators == null)
            {
                m_dwgObjectEnumerators = new DxDwgObjectEnumerators();
                m_dwgObjectEnumerators.Add(new DxBlockReferenceEnumerator());
            }
            m_extractors = SerializationUtil.GetValue("extractors", typeof(IDxPropertyExtractors), info) as IDxPropertyExtractors;
            if (m_extractors == null)
                m_extractors = DefaultPropertyExtractors.Extractors;
            // Unlike enumerators and extractors, drawings, columns and filter receive whatever the
            // read returns, replacing the initializer's empty collections.
            m_dwgs = SerializationUtil.GetValue("dwgs", typeof(IDxDrawingList), info) as IDxDrawingList;
            m_columns = SerializationUtil.GetValue("columns", typeof(IDxColumns), info) as IDxColumns;
            m_rowFilter = SerializationUtil.GetValue("filter", typeof(IDxFilter), info) as IDxFilter;
            // These two reads go straight to info, so they get no default here. Only the extract
            // flags below are guarded.
            m_sortExpression = info.GetString("sortString");
            m_trackingTable = info.GetValue("trackingtable", typeof(DataTable)) as DataTable;
            try
            {
                // GetObjectData stores the flags as a boxed enum, and they are read back as an
                // Int32. A stream without the key gets Nested | XrefDependent, the same default as
                // the field initializer.
                m_extractFlags = (ExtractFlags)info.GetInt32("extractFlags");
            }
            catch (SerializationException)
            {
                m_extractFlags = ExtractFlags.Nested | ExtractFlags.XrefDependent;
            }
        }

        virtual public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // With a null info, nothing is written and no exception is raised.
            if (null == info)
                return;
            // The keys written here must match those read in the deserialization constructor. For
            // example, "sortString" is written and read for SortExpression.
            info.AddValue("objects", (object)m_dwgObjectEnumerators);
            info.AddValue("dwgs", (object)m_dwgs);
            info.AddValue("columns", (object)m_columns);
            info.AddValue("extractFlags", (object)m_extractFlags);
            info.AddValue("filter", (object)m_rowFilter);
            info.AddValue("sortString", (object)m_sortExpression);
            info.AddValue("trackingtable", (object)m_trackingTable);
            info.AddValue("extractors", (object)m_extractors);
        }

        private IDxDwgObjectEnumerators m_dwgObjectEnumerators = new DxDwgObjectEnumerators();
        private IDxDrawingList m_dwgs = new DxDrawingList();
        private IDxColumns m_columns = new DxColumns();
        private IDxPropertyExtractors m_extractors = new DxPropertyExtractors();
        private ExtractFlags m_extractFlags = ExtractFlags.Nested | ExtractFlags.XrefDependent;
        /// <summary>
        /// The row filter and tracking table have no initializer and stay null until they are set
        /// or loaded.
        /// </summary>
        private IDxFilter m_rowFilter;
        private string m_sortExpression = "";
        private DataTable m_trackingTable;
    }
}
