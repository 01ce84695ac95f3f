/*
 * Builds and caches resource libraries from files, and hands each calling assembly back the
 * library it created. One shared instance, created lazily, keeps two maps: full file path to
 * library, and calling assembly to library. SetResourceFilesDirectory should run first, because
 * relative file names are joined onto the folder it fixes and managed libraries read the language
 * name it stores. String, icon and bitmap lookups go through ResourceLibrary, so they see only the
 * library registered for the assembly that asks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.IO;
using EvnoTec.ZaldeLix.Windows.Data;

namespace EvnoTec.ZaldeLix.Runtime
{
	partial class ZwResourceCenter : IResourceCreator
	{
		protected ZwResourceCenter()
		{
			mResourceFilesDirectory = string.Empty;
			mLanguageName = string.Empty;
			mResDict = null;
			mAResDict = null;

			// Case-insensitive keys make paths that differ only in letter case share one cached
			// library.
			mResDict = new Dictionary<string, ZwRibbonResource>(
				StringComparer.OrdinalIgnoreCase);
			mAResDict = new Dictionary<Assembly, ZwRibbonResource>();
		}

		protected static ZwResourceCenter mResCenter = null;//静态成员实例化
		private static IResource mResRibbonIconDll = null;
		protected string mResourceFilesDirectory;
		protected string mLanguageName;
		protected Dictionary<string, ZwRibbonResource> mResDict;
		protected Dictionary<Assembly, ZwRibbonResource> mAResDict;

		//静态成员函数和属性
		public static ZwResourceCenter Instance
		{
			get
			{
                if (null == mResCenter)
                    mResCenter = new ZwResourceCenter();
                return mResCenter;
			}
		}

        public void SetResourceFilesDirectory(string lanName)
		{
			// An empty directory falls back to the application's startup folder. A trailing
			// backslash is then added unless the path already ends in one or in two forward
			// slashes, so C:\App becomes C:\App\.
			if (string.IsNullOrEmpty(mResourceFilesDirectory))
			{
				mResourceFilesDirectory = Application.StartupPath;
			}
			if (!string.IsNullOrEmpty(mResourceFilesDirectory) &&
				!mResourceFilesDirectory.EndsWith(@"\") &&
				!mResourceFilesDirectory.EndsWith(@"//"))
			{
				mResourceFilesDirectory += @"\";
			}

            mLanguageName = lanName;
		}

		public virtual IResource CreateResourceLibrary(string sFileName, bool isManagedRes, string sNamespace)
		{
			ZwRibbonResource res = null;

			if (string.IsNullOrEmpty(sFileName)) return null;
			string sResDLLFile = string.Empty;
			if (Path.IsPathRooted(sFileName))
			{
				sResDLLFile = sFileName;
			}
			else
			{
				// Relative names are normalised: /res/a.dll becomes \res\a.dll, loses its leading
				// backslash and is joined to the directory, giving C:\App\res\a.dll.
				sFileName = sFileName.Replace('/', '\\');
				sFileName = sFileName.TrimStart(new char[] { '\\' });
				sResDLLFile = Instance.ResourceFilesDirectory + sFileName;
			}
			res = null;
			// A cached library is returned before the file is checked on disk, and a cache hit
			// does not register the calling assembly.
			if (mResDict.TryGetValue(sResDLLFile, out res))
			{
				return res;
			}

			if (!File.Exists(sResDLLFile)) return null;

			if (isManagedRes)
			{
				res = new ZwResourceNet(sResDLLFile, sNamespace);
			}
			else
			{
				res = new ZwResourceCPP(sResDLLFile);
			}

			if (null == res) return null;

			Assembly asm = Assembly.GetCallingAssembly();
			// The assembly map keeps only the first library created for each assembly; later
			// libraries are cached by path but are not tied to that assembly.
			if ((null != asm) && (!mAResDict.ContainsKey(asm)))
			{
				mAResDict.Add(asm, res);
			}

			mResDict.Add(sResDLLFile, res);

			return res;
		}

		public virtual IResource ResourceLibrary
		{
			get
			{
				Assembly asm = Assembly.GetCallingAssembly();
				if (null == asm)
				{
					return null;
				}
				else
				{
					ZwRibbonResource res = null;
					if (mAResDict.TryGetValue(asm, out res))
						return res;
				}

				return null;
			}
		}

		//成员函数实现和相关扩展
		public virtual string getResourceString(string sID)
		{
			IResource res = ResourceLibrary;
			if ((null != res) && (!string.IsNullOrEmpty(sID)))
			{
				return res.getResourceString(sID);
			}

			return string.Empty;
		}

		/// <summary>
		/// The folder the resource libraries are found in (ends with a separator once set).
		/// </summary>
		public string ResourceFilesDirectory
		{
			get { return mResourceFilesDirectory; }
			set { mResourceFilesDirectory = value; }
		}

		/// <summary>
		/// The language of the managed resource libraries (their culture name).
		/// </summary>
		public string LanguageName
		{
			get { return mLanguageName; }
			set { mLanguageName = value; }
		}

		public virtual object getResourceIcon(string sID, System.Drawing.Size sSize)
		{
			IResource res = ResourceLibrary;
			return (null != res && !string.IsNullOrEmpty(sID)) ? res.getResourceIcon(sID, sSize) : null;
		}

		public virtual object getResourceBitmap(string sID, System.Drawing.Size sSize)
		{
			IResource res = ResourceLibrary;
			return (null != res && !string.IsNullOrEmpty(sID)) ? res.getResourceBitmap(sID, sSize) : null;
		}

		#region 内部属性成员
		public Dictionary<string, ZwRibbonResource> ResourceDictionary
		{
			get { return mResDict; }
		}

		public Dictionary<Assembly, ZwRibbonResource> AssemblyResourceDictionary
		{
			get { return mAResDict; }
		}
		#endregion
	}
}
