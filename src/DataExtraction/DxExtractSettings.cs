/*
 * Describes where extraction input comes from and where its output goes. IDxFileList gathers
 * single files, folders and xref files. It can expand them against a root directory, either into a
 * list of file references or into an enumerator of FileInfo. IDxFolder narrows a folder by
 * wildcard pattern, subfolder inclusion and lists of selected and unselected files.
 * IDxFileReference resolves a target path and records a last write time. IDxOutputSettings picks
 * file output, table output or both through flags, and adds table style, title and cell style
 * choices.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    /// <summary>
    /// File | Table is 3, which selects both a file and a table as output.
    /// </summary>
    [Flags]
    public enum DxOuputFlags
    {
        None = 0,
        File = 1,
        Table = 2
    }

    internal enum ExportProgressEventType
    {
        BeginReadFile = 1,
        BeginExport = 2
    }

    public interface IDxFileReference
    {
        DateTime LastWriteTime { get; set; }
        string Resolve(string target);
        bool Set(string target, string filename);
    }

    public interface IDxFolder
    {
        IEnumerator<FileInfo> GetEnumerator(string rootdir);

        IDxFileReference Folder { get; }
        List<IDxFileReference> SelectedFiles { get; set; }
        List<IDxFileReference> UnSelectedFiles { get; set; }
        string WildcardPattern { get; set; }
        bool IncludeSubFolders { get; set; }
        bool UsingWildcard { get; set; }
        bool LiveFolder { get; set; }
    }

    public interface IDxFileList
    {
        void AddFile(IDxFileReference fileref);
        void AddFolder(IDxFolder folder);
        void AddXrefFile(IDxFileReference fileref);
        List<IDxFileReference> GetAllFiles(string rootdir);
        IEnumerator<FileInfo> GetEnumerator(string rootdir);
        void RemoveFile(IDxFileReference fileref);
        void RemoveFolder(IDxFolder folder);

        IDxFolder[] Folders { get; }
        IDxFileReference[] Files { get; }
        IDxFileReference[] XrefFiles { get; }
    }

    public interface IDxOutputSettings
    {
        DxOuputFlags OuputFlags { get; set; }
        string FileName { get; set; }
        AdoOutput.OutputType FileOutputType { get; set; }
        string TableStyleName { get; set; }
        ObjectId TableStyleId { get; set; }
        bool ManuallySetupTable { get; set; }
        string TableTitle { get; set; }
        string TitleCellStyle { get; set; }
        string HeaderCellStyle { get; set; }
        string DataCellStyle { get; set; }
        bool UsePropertyNameAsColumnHeader { get; set; }
    }

}
