using System;

using System.Collections;
using System.IO;

using EvnoTec.ZaldeLix.Runtime;

using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    /// <summary>
    /// Data adapter that binds a table data link to a DXE file named by the link's connection
    /// string, and fills the table from the data that file extracts.
    /// </summary>
    public class DxDataAdapter : DataAdapter
    {
        protected static string m_strName = "Data Extraction Adapter";
        protected static string m_strDescription = "Data Adapter for Data Extraction files";
        public string AdapterId = "EvnoTec.ZaldeLix.DataExtraction.DxDataLinkAdapter";

        public DxDataAdapter()
        {
        }

        /// <summary>
        /// Returns the absolute full path name and filename of the DXE file.
        /// </summary>
        /// <param name="dataLink"></param>
        /// <returns></returns>
        internal static string GetDxeFilePathName(EvnoTec.ZaldeLix.DatabaseServices.DataLink dataLink)
        {
            // Check for empty dataLink
            if (null == dataLink)
                return null;
            // Get the pointer to the source filename from the source link
            // The connection string should be the full absolute pathname but
            // could still contain relative portions so treat it as though it
            // were
            string connString = dataLink.ConnectionString;
            // See if the string is rooted (full absolute pathname)
            if (Path.IsPathRooted(connString))
                return connString;
            else
                // No rooting so treat it as though it had some relative
                // directory or filename component, calculate the absolute
                // filename
                return MakeAbsFileName(dataLink, string.Empty, connString);
        }

        /// <summary>
        /// Returns strBase combined with strFile when strBase is rooted; otherwise resolves both
        /// against the folder of the link's drawing. Returns null when the link has no database.
        /// </summary>
        private static string MakeAbsFileName(DataLink dataLink, string strBase, string strFile)
        {
            // if the path is absolute we just return it as-is
            if (Path.IsPathRooted(strBase))
            {
                return Path.Combine(strBase, strFile);
            }
            else
            {
                // The path must be related to the Database in some way so get
                // the Database object pointer and check that it is valid.
                Database db = dataLink.Database;
                // With no database there is no drawing folder to resolve a relative path against,
                // so callers must handle a null result.
                if (null == db)
                {
                    return null;
                }
                // Get the absolute path based on the database's pathname.
                // This method allows for Database::Filename relative
                // and absolute pathnames.
                return Path.GetFullPath(Path.Combine(Path.Combine(Path.GetDirectoryName(db.Filename), strBase), strFile));
            }
        }

        /// <summary>
        /// Only links whose adapter id matches this adapter get a data object; the others get null.
        /// </summary>
        public override LinkedData CreateDataObject(DataLink dataLink)
        {
            if (dataLink.DataAdapterId != DataAdapterId)
            {
                return null;
            }
            // Create  a new TableContent and give it some initial row and
            // column size
            TableContent tableContent = new TableContent();
            // The new table starts at one column and one row, and Update later grows or shrinks it
            // to fit the report.
            tableContent.AppendColumn(1);
            tableContent.AppendRow(1);
            return tableContent;
        }

        /// <summary>
        /// Lists the DXE file and, for eTransmit, every drawing it extracts from. An invalid link
        /// still throws with the list, so the caller can name the file.
        /// </summary>
        public override ArrayList GetSourceFiles(DataLink dataLink, DataLinkGetSourceContext nContext)
        {
            ArrayList files = new ArrayList();
            if (null == dataLink)
            {
                throw new DataAdapterSourceFilesException(ErrorStatus.InvalidEntityData, files);
            }
            // Get the source file from the reformater
            string dxeFilePathName = GetDxeFilePathName(dataLink);

            // When saving, the stored connection string is reported as it is, which may be
            // relative; in other contexts the resolved absolute path is reported.
            if ((nContext & DataLinkGetSourceContext.eSaveContext) == DataLinkGetSourceContext.eSaveContext)
            {
                files.Add(dataLink.ConnectionString);
            }
            else
            {
                files.Add(dxeFilePathName);
            }
            // Check whether this is valid
            if (!dataLink.IsValid)
            {
                //If the missing file is the DXE file itself, return that alone
                
                if(!File.Exists(dxeFilePathName))
                    throw new DataAdapterSourceFilesException(ErrorStatus.DataFileNotFound, files);
                else
                    throw new DataAdapterSourceFilesException(ErrorStatus.DataLinkDataFileErasedOrCorrupt, files);
            }
            // This is an equality test, not a flag test, so eTransmit combined with another flag
            // does not add the drawing list.
            if (nContext == DataLinkGetSourceContext.eEtransmit)
            {
                //Add all Drawing Data Sources to the list of files.
                IDxExtractionSettings extractionSettings = DxExtractionSettings.FromFile(dxeFilePathName);
                foreach (IDxFileReference fileRef in extractionSettings.DrawingDataExtractor.Settings.DrawingList.GetAllFiles(Path.GetDirectoryName(extractionSettings.Filename)))
                {
                    // Drawing references are resolved against the DXE file's own folder, not the
                    // drawing's folder; a missing drawing resolves to an empty name and is left out.
                    string fileName = fileRef.Resolve(Path.GetDirectoryName(extractionSettings.Filename));
                    if (fileName.Length > 0)
                        files.Add(fileName);
                }
            }

            return files;
        }

        /// <summary>
        /// A link is valid only when its adapter id matches and the resolved DXE file exists on
        /// disk.
        /// </summary>
        public override bool IsValid(DataLink dataLink)
        {
            if (dataLink.DataAdapterId != DataAdapterId)
            {
                return false;
            }
            FileInfo file = new FileInfo(GetDxeFilePathName(dataLink));
            return file.Exists;
        }

        public override string Description
        {
            get
            {
                return m_strDescription;
            }
        }

        public override string DataAdapterId
        {
            get
            {
                return "EvnoTec.ZaldeLix.DataExtraction.DxDataLinkAdapter";
            }
        }

        public override string Name
        {
            get
            {
                return m_strName;
            }
        }

        /// <summary>
        /// Rewrites the link's connection string according to nOption. The link must be open for
        /// write, and eNeverStorePath is refused as not applicable.
        /// </summary>
        public override void RepathSourceFiles(DataLink dataLink, string sBasePath, PathOption nOption)
        {
            string dxeFilename;
            string absDxeFilename = null;

            // Check for empty dataLink
            if (null == dataLink)
            {
                throw new Runtime.Exception(ErrorStatus.DataFileNotFound);
            }
            // Has to be opened for write
            if (!dataLink.IsWriteEnabled)
            {
                throw new Runtime.Exception(ErrorStatus.NotOpenForWrite);
            }

            // Resolve any relative path component
            string DxeLocation = GetDxeFilePathName(dataLink);
            // Only the file name is kept, because each option rebuilds the folder part from
            // sBasePath.
            dxeFilename = Path.GetFileName(DxeLocation);
            switch (nOption)
            {
                case PathOption.eNeverStorePath:
                    throw new Runtime.Exception(ErrorStatus.NotApplicable);
                // Stores a path relative to the drawing, but only when sBasePath is not rooted and
                // the file exists there; every other case throws FileNotFound.
                case PathOption.eAlwaysStorePath:
                    absDxeFilename = null;
                    bool bRooted = false;
                    bool bExists = false;
                    try
                    {
                        bRooted = Path.IsPathRooted(sBasePath);
                        absDxeFilename = MakeAbsFileName(dataLink, sBasePath, dxeFilename);
                        // If the file isnt found the next function will throw
                        bExists = File.Exists(absDxeFilename);
                    }
                    catch (Runtime.Exception)
                    {
                        throw new Runtime.Exception(ErrorStatus.FileNotFound);
                    }
                    // If the path argument was not rooted (didnt have fullpath) then the exiostence was determined relative
                    // to the drawing path, and it passed, then the is valid as a full path and we will adjust
                    // if it wasnt rooted, then abspath will be the drawing path + file + , and dpath will be abspath[0:strlen (drawingpath)]
                    if ((!bRooted) && (bExists))
                    {
                        // filename we want to store is therefore the rooted path + file name which is stored in dpath
                        // However, if the dpath was null or empty it was resolved to be at drawing path, so the dpath + / + file is wrong
                        // because we need to store it relative to the drawing path
                        if ((null != sBasePath) && (string.Empty != sBasePath))
                            sBasePath = Path.Combine(sBasePath, dxeFilename);
                        else
                        {
                            // An empty base resolves to the drawing folder itself, so the stored
                            // value is the bare file name, for example "report.dxe".
                            sBasePath = dxeFilename;
                        }
                        // The file is parsed before the connection string changes, so a file that
                        // exists but is not a DXE file leaves the link untouched.
                        try
                        {
                            // just verifying that since we resolved the refenece it is actually a link file
                            DxExtractionSettings.FromFile(absDxeFilename);
                        }
                        catch (Runtime.Exception)
                        {
                            throw new Runtime.Exception(ErrorStatus.UnableToParseFile);
                        }
                        dataLink.ConnectionString = sBasePath;
                    }
                    else
                        throw new Runtime.Exception(ErrorStatus.FileNotFound);
                    break;
                // Stores the full resolved path, and does not check that the file exists.
                case PathOption.eAlwaysStoreAbsPath:
                    string absPath = MakeAbsFileName(dataLink, sBasePath, dxeFilename);
                    if ((null != absPath) && (string.Empty != absPath))
                    {
                        dataLink.ConnectionString = absPath;
                    }
                    else
                        throw new Runtime.Exception(ErrorStatus.FileNotFound);

                    break;
                // sBasePath is taken as the complete file path. It must parse as a DXE file before
                // it is stored.
                case PathOption.eParameterIsResolved:
                    // filename is already resolved so set it
                    try
                    {
                        DxExtractionSettings.FromFile(sBasePath);
                    }
                    catch (Runtime.Exception)
                    {
                        throw new Runtime.Exception(ErrorStatus.UnableToParseFile);
                    }
                    dataLink.ConnectionString = sBasePath;
                    break;

            }
        }

        public override void SourceFileModified(DataLink dataLink, string sModifiedFile, ref UpdateAction pAction)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// The "Update Now" menu handler calls this function of the Data Extraction DataAdapter.
        /// Here, you use the embedded DrawingList.xml (in this case), though it could be sourced from any other part of this adapter's lifetime,
        /// to collect all of the relevant data, and write the new table into the data link (generally within the DXE.
        /// </summary>
        /// <param name="dataLink"></param>
        /// <param name="data"></param>
        /// <param name="direction"></param>
        /// <param name="option"></param>
        public override void Update(DataLink dataLink, LinkedData data, UpdateDirection direction, UpdateOption option)
        {
            // Only extraction from the source is supported. Runtime exceptions are rethrown, and
            // any other failure is reported as an erased or corrupt data file.
            try
            {
                if (UpdateDirection.eExtractDataFromSource != direction)
                    throw new Runtime.Exception(ErrorStatus.NotImplemented);
                if ((null != dataLink) && IsValid(dataLink))
                {
                    int c, r, startRow;
                    string dxeFilePath = GetDxeFilePathName(dataLink);
                    if (0 == dxeFilePath.Length)
                        throw new Runtime.Exception(ErrorStatus.FileNotFound);
                    FileInfo dxeFile = new FileInfo(dxeFilePath);
                    if (!dxeFile.Exists)
                        throw new Runtime.Exception(ErrorStatus.FileNotFound);
                    // A non-table LinkedData makes this cast throw InvalidCastException, which
                    // ends up reported as DataLinkDataFileErasedOrCorrupt rather than
                    // InvalidInput.
                    TableContent table = (TableContent)data;
                    if (null == table)
                        throw new Runtime.Exception(ErrorStatus.InvalidInput);
                    IDxExtractionSettings extractionSettings = DxExtractionSettings.FromFile(dxeFilePath);
                    if (null == extractionSettings)
                        throw new Runtime.Exception(ErrorStatus.FileNotFound);
                    // Refresh the DXE content before extracting data
                    DxExtractionSettings dxeSettings = (DxExtractionSettings)extractionSettings;
                    // The DXE content is refreshed before extraction so the run uses its current
                    // settings.
                    if (null != dxeSettings)
                        dxeSettings.UpdateDxeContent();
                    string directory;
                    if (dxeFile.Directory == null)
                        directory = "";
                    else
                        directory = dxeFile.Directory.FullName;
                    // When the DXE file has no parent folder, drawing paths are resolved against
                    // the process's current directory.
                    if (((null == directory)) || (0 == directory.Length))
                        directory = Environment.CurrentDirectory;
                    extractionSettings.DrawingDataExtractor.OnError += new DxErrorHandler(DxUtil.DrawingDataExtractor_OnError);
                    if (!extractionSettings.DrawingDataExtractor.ExtractData(directory))
                        throw new Runtime.Exception(ErrorStatus.InvalidInput);
                    System.Data.DataTable report = extractionSettings.Report.CreateReport(extractionSettings.DrawingDataExtractor.ExtractedData, extractionSettings.DrawingDataExtractor.Settings.SelectedTypesAndProperties);

                    bool usePropertyNameAsColHeader = extractionSettings.OutputSettings.UsePropertyNameAsColumnHeader;
                    // Needed rows are report rows plus one for the header when property names head
                    // the columns; for example, 5 rows with a header need 6.
                    int rowCount = report.Rows.Count;
                    // header row
                    if (usePropertyNameAsColHeader)
                    {
                        rowCount++;
                    }
                    // Applies to the case where the link is updated on insertion into a new drawing, and the DWG is then closed and repoened with a different driving table data
                    if (table.NumberOfRows < rowCount)
                        table.AppendRow(rowCount - table.NumberOfRows);
                    else if (table.NumberOfRows > rowCount)
                        table.DeleteRow(rowCount, (table.NumberOfRows - rowCount));
                    // The table is resized to the report's exact shape, so leftover rows or
                    // columns from an earlier, larger extraction are deleted.
                    if (table.NumberOfColumns < report.Columns.Count)
                        table.AppendColumn(report.Columns.Count - table.NumberOfColumns);
                    else if (table.NumberOfColumns > report.Columns.Count)
                        table.DeleteColumn(report.Columns.Count, (table.NumberOfColumns - report.Columns.Count));
                    if (usePropertyNameAsColHeader)
                        for (c = 0; c < report.Columns.Count; c++)
                            table.SetValue(0, c, report.Columns[c].Caption);
                    for (r = 0; r < report.Rows.Count; r++)
                        for (c = 0; c < report.Columns.Count; c++)
                        {
                            // Data rows start below the header row when there is one.
                            startRow = usePropertyNameAsColHeader ? 1 : 0;
                            table.SetValue(startRow + r, c, report.Rows[r][c].ToString());
                        }
                }
                else
                    throw new Runtime.Exception(ErrorStatus.FileNotFound);
            }
            catch (Runtime.Exception e)
            {
                // Rethrowing with "throw e" resets the exception's stack trace to this line.
                throw e;
            }
            catch (System.Exception)
            {
                throw new Runtime.Exception(ErrorStatus.DataLinkDataFileErasedOrCorrupt);
            }
        }
    }
}
