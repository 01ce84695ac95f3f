/*
 * Lists the files in a directory whose names match an include wildcard and do not match an exclude
 * wildcard, and optionally goes on through subdirectories. FileFinderBase holds the search options
 * and filters the files of one directory using the Windows shell's PathMatchSpecW. FileIterator is
 * an IEnumerator<FileInfo> state machine that first yields its own directory's files and then,
 * when IncludeSubDirs is set, walks subdirectories one at a time through a child iterator. The
 * child copies the parent's options and changes only DirectoryName. Once the iterator is exhausted
 * or disposed, MoveNext keeps returning false until Reset is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;
using System.Text;
using System.Runtime.InteropServices;



namespace EvnoTec.ZaldeLix.DataExtraction
{
  public class FileFinderBase
  {
    /// <summary>
    /// Returns true when the name matches the wildcard spec, by calling PathMatchSpecW from
    /// Shlwapi.
    /// </summary>
    public static bool wcmatch(String val, String wc) => PathMatchSpecW(val, wc);

    public FileFinderBase()
    {
    }

    public FileFinderBase(String path, String wcInclude, bool includeSubDirs)
          :this()
        {
            this.DirectoryName = path;
            this.WcInclude = wcInclude;
            this.IncludeSubDirs = includeSubDirs;
        }

    /// <summary>
    /// Copy constructor: takes every option from ff through CopyFrom.
    /// </summary>
    public FileFinderBase(FileFinderBase ff)
        :this()
    {
        this.CopyFrom(ff);
    }

    /// <summary>
    /// obj must be a FileFinderBase. The exclude-directory array is cloned, so the two finders do
    /// not share one array.
    /// </summary>
    protected virtual void CopyFrom(Object obj)
    {
      FileFinderBase ff = obj as FileFinderBase;
      this.mDirectoryName = ff.mDirectoryName;
      this.mWcInclude = ff.mWcInclude;
      this.mWcExclude = ff.mWcExclude;
      String[] edir = ff.mExcludeDirs;
      if (edir != null)
        this.mExcludeDirs = edir.Clone() as String[];
      this.mIncludeSubDirs = ff.mIncludeSubDirs;
    }

    /// <summary>
    /// Filters in two passes: the include spec builds a new list of matches, then the exclude spec
    /// compacts the survivors in place. For example, with files a.dwg, b.dwg and c.txt, include
    /// "*.dwg" and exclude "b*", the first pass gives [a.dwg, b.dwg] and the second keeps a.dwg at
    /// index 0, so a one-element array is returned. If every file is excluded, the result is null.
    /// If none matches the include spec, the result is an empty array.
    /// </summary>
    protected FileInfo[] GetFiles(DirectoryInfo thisdir)
    {
      FileInfo[] files = thisdir.GetFiles();
      if (null != files && 0 != files.Length)
      {
        if (mWcInclude != null && mWcInclude.Length > 0)
        {
          ArrayList _files = new ArrayList(files.Length);
          for (int i = 0; i < files.Length; i++)
          {
            FileInfo fileInfo = files[i];
            if (FileFinderBase.wcmatch(fileInfo.Name, mWcInclude))
              _files.Add(fileInfo);
          }
          files = _files.ToArray(typeof(FileInfo)) as FileInfo[];
        }
        if (null != files && 0 != files.Length && (!(null == mWcExclude) && 0 != mWcExclude.Length))
        {
          var index = 0;
          for (int i = 0; i < files.Length; i++)
          {
            if (!FileFinderBase.wcmatch(files[i].Name, mWcExclude))
            {
              if (i != index)
                files[index] = files[i];
              index++;
            }
          }
          if (0 == index)
            return (FileInfo[]) null;
          if (index == files.Length)
            return files;
          var destinationArray = new FileInfo[index];
          Array.Copy((Array) files, 0, (Array) destinationArray, 0, index);
          return destinationArray;
        }
        return files;
      }
      return files;
    }

    public string DirectoryName
    {
      get
      {
        return mDirectoryName;
      }
      set
      {
        // A drive-only path such as "C:" becomes "C:\", so that DirectoryInfo refers to the drive
        // root and not to the current directory on that drive.
        if (value != (String) null && value.EndsWith(":"))
          mDirectoryName = value.ToString() + "\\";
        else
          mDirectoryName = value;
      }
    }

    public string WcInclude
    {
      get
      {
        return mWcInclude;
      }
      set
      {
        mWcInclude = value;
      }
    }

    public string WcExclude
    {
      get
      {
        return mWcExclude;
      }
      set
      {
        mWcExclude = value;
      }
    }

    /// <summary>
    /// The directories are exposed as one semicolon-joined string, so ["a", "b"] reads as "a;b". A
    /// null or empty array reads as null.
    /// </summary>
    public String ExcludeDirs
    {
      get
      {
        var excludeDirs = this.mExcludeDirs;
        if (null != excludeDirs)
        {
          var str1 = excludeDirs.Length;
          if (0 != str1)
          {
            // 60 characters per entry is only an initial capacity for the builder.
            var stringBuilder = new StringBuilder(str1 * 60);
            var str2 = ";";
            var flag = true;
            foreach (var str3 in this.mExcludeDirs)
            {
              if (!flag)
                stringBuilder.Append(str2);
              else
                flag = false;
              stringBuilder.Append(str3);
            }
            return stringBuilder.ToString();
          }
        }
        return (string) null;
      }
      set
      {
        // A null or empty string clears the list. Otherwise the string is split on ';'.
        if (!((string) null == @value) && 0 != @value.Length)
          this.mExcludeDirs = @value.Split(new char[1]
          {
            ';'
          });
        else
          this.mExcludeDirs = (string[]) null;
      }
    }

    public bool IncludeSubDirs
    {
      get
      {
        return this.mIncludeSubDirs;
      }
      set
      {
        this.mIncludeSubDirs = value;
      }
    }

    [DllImport("Shlwapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool PathMatchSpecW(
      [MarshalAs(UnmanagedType.LPWStr), In] string pszFileParam,
      [MarshalAs(UnmanagedType.LPWStr), In] string pszSpec);

    #region Members
    protected String mDirectoryName;

    protected String mWcInclude;

    protected String mWcExclude;

    protected String[] mExcludeDirs;

    protected bool mIncludeSubDirs;
    #endregion
}

  class FileIterator : FileFinderBase, IEnumerator<FileInfo>
  {

    /// <summary>
    /// Used for child iterators, whose options are filled in afterwards through CopyFrom.
    /// </summary>
    protected FileIterator() => Reset();

    public FileIterator(string path, string wcInclude, bool includeSubDirs)
      : base(path, wcInclude, includeSubDirs) => Reset();

    public bool Done { get => m_done; }

    /// <summary>
    /// Yields the current directory's files first, then delegates to a child iterator for each
    /// subdirectory in turn.
    /// </summary>
    public virtual bool MoveNext()
    {
      // Current is cleared first, so after a false return it is null.
      m_current = (FileInfo) null;
      if (m_done)
        return false;
      // The first call reads the directory's filtered files lazily. A directory that does not
      // exist ends the iteration at once.
      if (m_files == null)
      {
        var directoryInfo = new DirectoryInfo(this.DirectoryName);
        if (!directoryInfo.Exists)
        {
          m_done = true;
          return false;
        }
        var files = this.GetFiles(directoryInfo); 
        this.m_files = files;
        if (files != null)
        {
          if (files.Length != 0)
          {
            this.m_filePosition = 0;
            this.m_current = files[0];
            return true;
          }
          if (!this.mIncludeSubDirs)
          {
            this.Reset();
            this.m_done = true;
            return false;
          }
        }
        else
        {
          // A null result becomes an empty array, so later calls take the advancing branch below
          // instead of reading the directory again.
          this.m_files = new FileInfo[0];
          if (!this.mIncludeSubDirs)
          {
            this.Reset();
            this.m_done = true;
            return false;
          }
        }
      }
      else
      {
        // With files [x, y], the second call returns y at position 1. The third call reaches
        // position 2, which is not below 2, so the array is emptied and the subdirectory phase
        // begins. Later calls compare against length 0 and skip straight to that phase.
        var num = this.m_filePosition + 1;
        this.m_filePosition = num;
        var length = this.m_files.Length;
        if (num < length)
        {
          this.m_current = this.m_files[num];
          return true;
        }
        if (length != 0)
          this.m_files = new FileInfo[0];
        if (!this.mIncludeSubDirs)
        {
          this.Reset();
          this.m_done = true;
          return false;
        }
      }
      // While a child iterator still has files, its results are passed through.
      if (this.m_iter != null && this.m_iter.MoveNext())
      {
        this.m_current = this.m_iter.Current;
        return true;
      }
      // The subdirectory list is read once, on the first call that needs it.
      if (this.m_folders == null)
      {
        var directoryInfo = new DirectoryInfo(this.DirectoryName);

        this.m_folders = directoryInfo.GetDirectories();
        var folders = this.m_folders;
        if (null == folders)
          this.m_folders = new DirectoryInfo[0];
      }
      // Moves to the next subdirectory. A child that yields nothing is dropped, and the loop tries
      // the next folder. When the folders run out, the iterator is marked done.
      var num1 = this.m_folderPosition + 1;
      this.m_folderPosition = num1;
      while (num1 < this.m_folders.Length)
      {
        var fullName = this.m_folders[this.m_folderPosition].FullName;
        FileIterator fileIterator;
        this.m_iter = fileIterator = new FileIterator();
        // The child takes all of this iterator's options, including IncludeSubDirs, so recursion
        // continues to any depth. Only the directory is changed.
        fileIterator.CopyFrom((Object) this);
        this.m_iter.DirectoryName = fullName;
        if (this.m_iter.MoveNext())
        {
          this.m_current = this.m_iter.Current;
          return true;
        }
        num1 = this.m_folderPosition + 1;
        this.m_folderPosition = num1;
      }
      this.Reset();
      this.m_done = true;
      return false;
    }

    public virtual FileInfo Current { get => m_current; }

    object IEnumerator.Current { get => Current; }


    /// <summary>
    /// Returns the iterator to its state before the first MoveNext, so the next call reads the
    /// directory again.
    /// </summary>
    public virtual void Reset()
    {
      this.m_files = null;
      this.m_filePosition = -1;
      this.m_folders = null;
      this.m_folderPosition = -1;
      this.m_iter = (FileIterator) null;
      this.m_current = (FileInfo) null;
      this.m_done = false;
    }

    /// <summary>
    /// Clears all state but leaves the iterator done, so MoveNext returns false until Reset.
    /// </summary>
    private void MarkDone()
    {
      this.Reset();
      this.m_done = true;
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
        this.MarkDone();
    }

    /// <summary>
    /// Disposing only marks the iterator done. It holds no file handles of its own.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
    }

    #region Members
    private DirectoryInfo[] m_folders;

    /// <summary>
    /// This is an index into m_folders for the subdirectory whose child iterator is active. It is
    /// -1 before the first one.
    /// </summary>
    private int m_folderPosition = -1;

    private FileInfo[] m_files;

    /// <summary>
    /// This is -1 before the first file is returned.
    /// </summary>
    private int m_filePosition = -1;

    private FileIterator m_iter;

    private FileInfo m_current;

    private bool m_done;
    #endregion
    }
}
