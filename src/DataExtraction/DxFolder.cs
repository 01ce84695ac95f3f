/*
 * Describes a folder of input files: a folder reference resolved against a root directory, a file
 * pattern, a subfolder flag and lists of selected and unselected file references. GetEnumerator
 * turns these settings into a FileIterator over the resolved path. GetObjectData writes each field
 * under a fixed key, and the protected constructor reads the same keys back, so both must change
 * together.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
namespace EvnoTec.ZaldeLix.DataExtraction
{
  [Serializable]
  public class DxFolder : IDxFolder, ISerializable
  {
    /// <summary>
    /// A null folder throws ArgumentNullException. A null or empty wildcard becomes "*". Both file
    /// lists start empty.
    /// </summary>
    public DxFolder(IDxFileReference folder, string wildCard, [MarshalAs(UnmanagedType.U1)] bool includeSubDirs, [MarshalAs(UnmanagedType.U1)] bool usingWildcard, [MarshalAs(UnmanagedType.U1)] bool liveFolder)
    {
      this.m_selectedFiles = new List<IDxFileReference>();
      this.m_unselectedFiles = new List<IDxFileReference>();
      if (folder == null)
      {
        throw new ArgumentNullException("folder");
      }
      if (string.IsNullOrEmpty(wildCard))
      {
        wildCard = "*";
      }
      this.m_folder = folder;
      this.WildcardPattern = wildCard;
      this.m_includeSubDirs = includeSubDirs;
      this.m_usingWildcard = usingWildcard;
      this.m_liveFolder = liveFolder;
    }

    /// <summary>
    /// m_wildCard is assigned directly rather than through WildcardPattern, so a stored empty
    /// pattern is not turned into "*" here. The empty lists created first are then replaced by
    /// whatever GetFileReferenceList returns.
    /// </summary>
    protected DxFolder(SerializationInfo info, StreamingContext context)
    {
      this.m_selectedFiles = new List<IDxFileReference>();
      this.m_unselectedFiles = new List<IDxFileReference>();
      this.m_folder = SerializationUtil.GetValue("folder", typeof(IDxFileReference), info) as IDxFileReference;
      this.m_wildCard = SerializationUtil.GetString("wildCard", info);
      this.m_includeSubDirs = SerializationUtil.GetBoolean("includeSubDirs", info);
      this.m_usingWildcard = SerializationUtil.GetBoolean("usingWildcard", info);
      this.m_liveFolder = SerializationUtil.GetBoolean("liveFolder", info);
      this.m_selectedFiles = SerializationUtil.GetFileReferenceList("selectedFiles", info);
      this.m_unselectedFiles = SerializationUtil.GetFileReferenceList("unselectedFiles", info);
    }

    /// <summary>
    /// A null or empty resolved path gives an empty enumerator instead of an iterator. When
    /// UsingWildcard is false, the stored pattern is ignored and "*.dwg" is used. For example, a
    /// pattern of "*.txt" with UsingWildcard false still enumerates "*.dwg" files.
    /// </summary>
    public virtual IEnumerator<FileInfo> GetEnumerator(string rootdir)
    {
      string resolve = this.m_folder.Resolve(rootdir);
      if (string.IsNullOrEmpty(resolve))
      {
        return new List<FileInfo>().GetEnumerator();
      }
      if (this.m_usingWildcard)
      {
        return new FileIterator(resolve, this.m_wildCard, this.m_includeSubDirs);
      }
      return new FileIterator(resolve, "*.dwg", this.m_includeSubDirs);
    }

    /// <summary>
    /// Key names here must match those read in the protected constructor.
    /// </summary>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("folder", this.m_folder);
      info.AddValue("wildCard", this.m_wildCard);
      info.AddValue("includeSubDirs", this.m_includeSubDirs);
      info.AddValue("usingWildcard", this.m_usingWildcard);
      info.AddValue("liveFolder", this.m_liveFolder);
      info.AddValue("selectedFiles", this.m_selectedFiles);
      info.AddValue("unselectedFiles", this.m_unselectedFiles);
    }

    public virtual IDxFileReference Folder
    {
      get
      {
        return this.m_folder;
      }
    }

    /// <summary>
    /// The setter turns a null or empty value into "*", so setting "" stores "*".
    /// </summary>
    public virtual string WildcardPattern
    {
      get
      {
        return this.m_wildCard;
      }
      set
      {
        string text;
        if (string.IsNullOrEmpty(value))
        {
          text = "*";
        }
        else
        {
          text = value;
        }
        this.m_wildCard = text;
      }
    }

    public virtual bool IncludeSubFolders
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return this.m_includeSubDirs;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        this.m_includeSubDirs = value;
      }
    }

    public virtual bool UsingWildcard
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return this.m_usingWildcard;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        this.m_usingWildcard = value;
      }
    }

    public virtual bool LiveFolder
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return this.m_liveFolder;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        this.m_liveFolder = value;
      }
    }

    /// <summary>
    /// The setter stores the given list reference as is, without copying it or checking for null.
    /// </summary>
    public virtual List<IDxFileReference> SelectedFiles
    {
      get
      {
        return this.m_selectedFiles;
      }
      set
      {
        this.m_selectedFiles = value;
      }
    }

    public virtual List<IDxFileReference> UnSelectedFiles
    {
      get
      {
        return this.m_unselectedFiles;
      }
      set
      {
        this.m_unselectedFiles = value;
      }
    }

    /// <summary>
    /// Non-null when built through the public constructor, and dereferenced without a check in
    /// GetEnumerator.
    /// </summary>
    private IDxFileReference m_folder;

    /// <summary>
    /// Used as the search pattern only while m_usingWildcard is true.
    /// </summary>
    private string m_wildCard;

    private bool m_includeSubDirs;

    private bool m_usingWildcard;

    private bool m_liveFolder;

    private List<IDxFileReference> m_selectedFiles;

    private List<IDxFileReference> m_unselectedFiles;
  }
}
