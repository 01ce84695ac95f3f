using System;
using System.Collections.Generic;
using System.IO;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    /// <summary>
    /// Contains a list of references to Database source files and XRef
    /// files used by Data Extraction.   Described in .NET API: DxFileList Class.
    /// </summary>
    [Serializable]
    public class DxFileList : IDxFileList, System.Runtime.Serialization.ISerializable
    {
        private Dictionary<string, IDxFolder> m_folders;
        private Dictionary<string, IDxFileReference> m_files;
        private Dictionary<string, IDxFileReference> m_xRefFiles;
        private IDxFileReference m_currentFile;

        /// <summary>
        /// Enumerate the list of input files.  Return a System.IO.FileInfo object.
        /// </summary>
        public class FileInfoEnumerator : System.Collections.Generic.IEnumerator<System.IO.FileInfo>
        {
            string m_rootdir;
            System.Collections.Generic.List<System.Collections.IEnumerator> m_iters;
            System.Collections.IEnumerator m_iter;
            List<string> m_files;
            public FileInfoEnumerator(
                string rootdir,
                Dictionary<string, IDxFolder> folders,
                Dictionary<string, IDxFileReference> files
                )
            {
                if (null == folders)
                {
                    throw new System.ArgumentNullException("folders");
                }
                if (null == files)
                {
                    throw new System.ArgumentNullException("files");
                }
                m_files = new List<string>();
                m_rootdir = rootdir;
                // Slot zero holds the loose files and one slot follows per folder, so explicit
                // files are enumerated before folder contents.
                m_iters = new List<System.Collections.IEnumerator>(folders.Count + 1);

                m_iters.Add(files.Values.GetEnumerator());
				// Each folder value is cast to the concrete DxFolder here, so any other IDxFolder
				// in the dictionary throws an InvalidCastException.
				foreach (DxFolder df in folders.Values)
				{
					m_iters.Add(df.SelectedFiles.GetEnumerator());
				}
	            m_iter = m_iters.GetEnumerator();
                Reset();
            }

            private void DisposeIterators()
            {
                foreach (System.Collections.IEnumerator iter in m_iters)
                {
                    System.IDisposable d = iter as System.IDisposable;
                    if (d != null)
                    {
                        d.Dispose();
                    }
                }
            }

            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    DisposeIterators();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            public virtual bool MoveNext()
            {
                // Recursion walks the iterator list: the current source is drained first, then the
                // outer iterator advances and the call repeats, so empty sources are skipped.
                if ((m_iter.Current as System.Collections.IEnumerator).MoveNext())
                {
                    // Paths are lower-cased before the duplicate check, so the same file reached
                    // from a folder and from the file list, or in different casing, is returned
                    // only once.
                    string path = Current.FullName.ToLower();
                    if (m_files.Contains(path))
                    {
                        // A path seen already is skipped by recursing, so each duplicate adds one
                        // stack frame.
                        return MoveNext();
                    }
                    m_files.Add(path);
                    return true;
                }
                if (m_iter.MoveNext() == false)
                {
                    return false;
                }
                return MoveNext();
            }


            /// <summary>
            /// Resets every inner iterator, clears the seen-path list, then positions the outer
            /// iterator on its first source so MoveNext can read Current at once.
            /// </summary>
            public virtual void Reset()
            {
                m_iter.Reset();
                while (m_iter.MoveNext())
                {
                    System.Collections.IEnumerator iter = m_iter.Current as System.Collections.IEnumerator;
                    if (iter != null)
                    {
                        iter.Reset();
                    }
                }
                m_files.Clear();
                m_iter.Reset();
                m_iter.MoveNext();
            }

            public virtual System.IO.FileInfo Current
            {
                get
                {
                    System.Collections.IEnumerator iter = m_iter.Current as System.Collections.IEnumerator;
                    if (null == iter)
                    {
                        return null;
                    }
                    object obj = iter.Current;
					if (obj.GetType() == typeof(FileInfo))
					{
						return obj as FileInfo;
					}
					if (obj is IDxFileReference)
					{
                        string path;
                        IDxFileReference fileRef;
                        fileRef = (obj as IDxFileReference);
                        // An empty resolved path falls back to the reference's own string, so a
                        // file that cannot be resolved against the root still gets a FileInfo.
                        path = fileRef.Resolve(m_rootdir);
                        if (path.Length == 0)
                        {
                            path = fileRef.ToString();
                        }
                        return new FileInfo(path);
                    }
					if (obj.GetType() == typeof(string))
					{
						return new FileInfo(obj as string);
					}
					// Sources may yield only FileInfo, IDxFileReference or string items; anything
					// else throws.
					throw new System.Exception("wrong object type");
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get { return this.Current; }
            }
        }
		/// <summary>
		/// Initializes an instance of the DxFileList class.
		/// </summary>
		public DxFileList()
		{
			m_folders = new Dictionary<string, IDxFolder>();
			m_files = new Dictionary<string, IDxFileReference>();
			m_xRefFiles = new Dictionary<string, IDxFileReference>();
			m_currentFile = new DxFileReference();
		}

		/// <summary>
		/// Initializes an instance of the DxFileList class.
		/// </summary>
		/// <param name="info">SerializationInfo from serialization</param>
		/// <param name="context">And StreamingContext from serialization </param>
		protected DxFileList(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context
			)
		{
			m_folders = new Dictionary<string, IDxFolder>();
			m_files = new Dictionary<string, IDxFileReference>();
			m_xRefFiles = new Dictionary<string, IDxFileReference>();
			m_currentFile = new DxFileReference();

			// Each deserialized dictionary replaces the empty one created above; a missing entry
			// leaves null, which the checks below turn back into an empty collection.
			m_folders = SerializationUtil.GetGenericDictionary<string, IDxFolder>("folders", info);
			m_files = SerializationUtil.GetGenericDictionary<string, IDxFileReference>("files", info);
			m_xRefFiles = SerializationUtil.GetGenericDictionary<string, IDxFileReference>("xRefFiles", info);
			m_currentFile = SerializationUtil.GetIDxFileReference("currentFile", info);

			if (null == m_folders)
			{
				m_folders = new Dictionary<string, IDxFolder>();
			}
			if (null == m_files)
			{
				m_files = new Dictionary<string, IDxFileReference>();
			}
			if (null == m_xRefFiles)
			{
				m_xRefFiles = new Dictionary<string, IDxFileReference>();
			}
			if (null == m_currentFile)
			{
				m_currentFile = new DxFileReference();
			}
		}

		/// <summary>
		/// Counts only distinct files with a non-empty full name, using the same enumerator as
		/// GetEnumerator, so duplicates across folders and files count once.
		/// </summary>
		public int GetFileCount(string rootdir)
		{
            int count = 0;
			IEnumerator<System.IO.FileInfo> fileEnumerator = GetEnumerator(rootdir);

			if (fileEnumerator != null)
			{
				if (fileEnumerator.MoveNext())
				{
					do
					{
						string fidname = fileEnumerator.Current.FullName;
						if (fidname != null && fidname != "")
						{
							count++;
						}
					}
					while (fileEnumerator.MoveNext());
				}
			}
			return count;
		}

		public virtual void AddFile(IDxFileReference fileref)
		{
			if (fileref == null)
			{
				throw new ArgumentNullException("fileref");
			}
			string path = fileref.ToString();
			if (string.IsNullOrEmpty(path))
			{
				throw new System.ArgumentException("File path not specified");
			}
			// The lower-cased path is the key, so adding a file that differs only in case replaces
			// the earlier entry rather than adding a second.
			m_files[path.ToLower()] = fileref;
		}

		public virtual void AddFolder(IDxFolder folder)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			string key = GenerateFolderKey(folder);
			if (string.IsNullOrEmpty(key))
			{
				throw new System.ArgumentException("Folder path not specified");
			}
			m_folders[key] = folder;
		}

		public virtual void AddXrefFile(IDxFileReference fileref)
		{
			if (fileref == null)
			{
				throw new ArgumentNullException("fileref");
			}
			string path = fileref.ToString().ToLower();
			if (path.Length == 0)
			{
				throw new System.ArgumentException("File path not specified");
			}
			m_xRefFiles[path] = fileref;
		}

		public virtual List<IDxFileReference> GetAllFiles(string rootdir)
		{
            List<IDxFileReference> alFiles = new List<IDxFileReference>();
			foreach (IDxFolder fldr in Folders)
			{
				foreach (IDxFileReference fileRef in fldr.SelectedFiles)
				{
					if (!alFiles.Contains(fileRef))
					{
						alFiles.Add(fileRef);
					}
				}
				// Live folders also pick up drawings on disk that are neither selected nor
				// unselected, so newly added drawings are extracted without reselecting them.
				if (fldr.LiveFolder)
				{
                    List<string> liveFolderFiles = new List<string>();
					foreach (IDxFileReference fileRef in fldr.SelectedFiles)
					{
						// Full paths are compared so relative and absolute spellings of the same
						// file match; this comparison is case-sensitive, unlike the keys in the
						// dictionaries.
						string file = Path.GetFullPath(fileRef.ToString());
						if (!liveFolderFiles.Contains(file))
						{
							liveFolderFiles.Add(file);
						}
					}
					foreach (IDxFileReference fileRef in fldr.UnSelectedFiles)
					{
						string file = Path.GetFullPath(fileRef.ToString());
						if (!liveFolderFiles.Contains(file))
						{
							liveFolderFiles.Add(file);
						}
					}

					IEnumerator<FileInfo> folderEnumerator = fldr.GetEnumerator(rootdir);
					while (folderEnumerator.MoveNext())
					{
						FileInfo fi = folderEnumerator.Current;
						// Only files with the .DWG extension, in any case, are added from a live
						// folder scan.
						if (Path.GetExtension(fi.FullName).ToUpper() == ".DWG" &&
							!liveFolderFiles.Contains(fi.FullName))
						{
							IDxFileReference fileRef = new DxFileReference(fldr.Folder.Resolve(rootdir), fi.FullName);
							// LastWriteTime is set to the minimum date, so these discovered files
							// never match a stored timestamp.
							fileRef.LastWriteTime = DateTime.MinValue;
							alFiles.Add(fileRef);
						}
					}
				}
			}

			// Loose files are appended after all folder files; reference equality decides whether
			// a file is already present.
			foreach (IDxFileReference fileRef in Files)
			{
				if (!alFiles.Contains(fileRef))
				{
					alFiles.Add(fileRef);
				}
			}
			return alFiles;
		}

		public virtual IEnumerator<System.IO.FileInfo> GetEnumerator(string rootdir)
		{
			return new FileInfoEnumerator(rootdir, m_folders, m_files);
		}

		public virtual void GetObjectData(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context
			)
		{
			info.AddValue("folders", m_folders);
			info.AddValue("files", m_files);
			info.AddValue("xRefFiles", m_xRefFiles);
			info.AddValue("currentFile", m_currentFile);
		}

		public virtual void RemoveFile(IDxFileReference fileref)
		{
			if (fileref != null)
			{
				string path = fileref.ToString();
				if (!string.IsNullOrEmpty(path))
				{
					m_files.Remove(path.ToLower());
				}
			}
		}

		public virtual void RemoveFolder(IDxFolder folder)
		{
			if (folder != null && folder.Folder != null)
			{
				string key = GenerateFolderKey(folder);
				if (!string.IsNullOrEmpty(key))
				{
					m_folders.Remove(key);
				}
			}
		}

        /// <summary>
        /// Gets or sets the current file in the file list.  This file is the current working DWG file in the 
        /// DataLink Wizard.  This property is provided to allow users to specify a file different from the 
        /// AutoCAD database file in the ACDXDbConnection.  Other file properties in the file list should 
        /// match this CurrentFile property.
        /// </summary>
        public IDxFileReference CurrentFile
		{
			get
			{
				return m_currentFile;
			}
			set
			{
				m_currentFile = value;
			}
		}
		/// <summary>
		/// Gets the list of Folders included in this DxFileList.  Use the IDxFolder interface to access
		/// folder specific properties.  Described in .NET API: DxFileList.Folders Property.
		/// </summary>
		public virtual IDxFolder[] Folders
		{
			get
			{
                IDxFolder[] ar = new IDxFolder[m_folders.Count];
				m_folders.Values.CopyTo(ar, 0);
				return ar;
			}
		}
		/// <summary>
		/// Gets the list of IDxFileReference objects indicating which files or folders user selected as input data source.  
		/// Described in .NET API: DxFileList.Files Property.
		/// </summary>
		public virtual IDxFileReference[] Files
		{
			get
			{
                IDxFileReference[] ar = new IDxFileReference[m_files.Count];
				m_files.Values.CopyTo(ar, 0);
				return ar;
			}
		}
		/// <summary>
		/// Gets the list of all files used as the DWG references.  Even if you only select a single .dws
		/// standards file, all DWG files referenced by that file are added to the list.  This is use full when 
		/// try to monitor whether the specified Files has changed since last DataLink Wizard Runs.
		/// Described in .NET API: DxFileList.XrefFiles Property.
		/// </summary>
		public virtual IDxFileReference[] XrefFiles
		{
			get
			{
                IDxFileReference[] ar = new IDxFileReference[m_xRefFiles.Count];
				m_xRefFiles.Values.CopyTo(ar, 0);
				return ar;
			}
		}

		/// <summary>
		/// Generates a key for the supplied DxFolder object.
		/// </summary>
		private string GenerateFolderKey(IDxFolder folder)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			string folderKey = folder.Folder.ToString();
			if (string.IsNullOrEmpty(folderKey))
			{
				return null;
			}
			string wildcard;
			if (string.IsNullOrEmpty(folder.WildcardPattern))
			{
				wildcard = string.Empty;
			}
			else
			{
				wildcard = folder.WildcardPattern.ToLower();
			}
			bool recursive = folder.IncludeSubFolders;
			bool live = folder.LiveFolder;
			// The key joins lower-cased path, live flag, recursion flag and wildcard, so the same
			// folder with different settings is stored as separate entries; for example "c:\dwg"
			// live and recursive with "*.dwg" gives "c:\dwgTrueTrue*.dwg".
			return folderKey.ToLower() + live.ToString() + recursive.ToString() + wildcard;
		}
	}
}
