using System;
using System.Collections.Generic;
using System.IO;

using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using System.Xml;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	/// <summary>
	/// Container of all dialog settings
	/// </summary>
	[Serializable]
	public partial class DxExtractionSettings : IDxExtractionSettings, ISerializable
	{
		//--- Protected ---

		[NonSerialized]
		protected static System.Version m_verSpagoRTM = new System.Version("0.4.0.0");
		[NonSerialized]
		protected static System.Version m_verCurrent = DxExtractionSettings.m_verSpagoRTM;
		[NonSerialized]
		protected static System.Version m_verIncompatible = new System.Version("2.0.0.0");

		[NonSerialized]
		protected string m_strFilename;
		[NonSerialized]
		protected DateTime m_timestamp;
		[NonSerialized]
		protected long m_filesize;
		
		// Publicly seriailzed member.  Not to be confused with the public property Version
		protected System.Version m_verFile;

		//--- Public ---

		public DxExtractionSettings() 
		{
			m_verFile = m_verCurrent;

			m_filesize = 0;

			// Use default constructors
			m_drawingDataExtractor = new DxDrawingDataExtractor(this);
			m_report =					new DxReport();
			m_outputSettings =			new DxOutputSettings();
			m_wizardSettings =			new WizardSettings();
		}

		/// <summary>
		/// Deserialization constructor
		/// </summary>
        protected DxExtractionSettings( SerializationInfo info, StreamingContext context )
		{
			// Must test the version first.  Can't distinguish bad files from older 
			// files until we examine test it.

            string ver_value = info.GetValue( "verFile", typeof( string ) ) as string;
            m_verFile = new Version(ver_value);

			if( m_verFile >= m_verIncompatible)
                throw new EvnoTec.ZaldeLix.Runtime.Exception(EvnoTec.ZaldeLix.Runtime.ErrorStatus.WrongObjectType);

			// --- Deserialize ---

			IDxDrawingDataExtractor tmp_dde = SerializationUtil.GetDrawingDataExtractor(
				"drawingDataExtractor", 
				info
			);
			m_drawingDataExtractor = tmp_dde;
			(tmp_dde as DxDrawingDataExtractor).Parent = this;

			m_report = SerializationUtil.GetIDxReport(
				"report", 
				info
			);

			m_outputSettings = SerializationUtil.GetOutputSettings(
				"outputSettings", 
				info
			);

			m_wizardSettings = SerializationUtil.GetWizardSettings(
				"wizardSettings", 
				info
			);
		}

		/// <summary>
		/// Adjust file references when new file name (different directories) as save for the first or new directory.
		/// </summary>
		public void AdjustFileReferencesPerNewDxeFileName(string dxeName)
		{
			// This implementation just adjusts the project folder if the pathes specified by path name arguments are different.
			// In addition, we don't need to adjust the drawing list, it is always absolute 
			if (dxeName == null || dxeName == "")
				return;
 
			if (Filename == null || Filename.Length == 0)
				return;

			// The format is xxx:\yyy\zzz\aaa.dxe. Get the base directory. Then user could
			// use relative and absolute paths as she wants. Also the format is lost if the drive is symbolized 
			// to network or any other path. But we have no way to figure that out unless check the drive type and toot path. 
			// We can not even use the Path.MakeRelative because it works only when two paths are in the same drive.
			// Right now, as long as they are in the same base directory we don't need to change the project file directory at all
			// If the base diretory name changes, we should adjust project fild directory.
			string oldPath = System.IO.Path.GetDirectoryName(Filename);
			string newPath = System.IO.Path.GetDirectoryName(dxeName);
			Filename = dxeName;

			if (string.Compare(oldPath, newPath, true) != 0) // Ignore cases
			{
				DxFileList drawingFiles = DrawingDataExtractor.Settings.DrawingList as DxFileList;
				if (null == drawingFiles)
					return;                         

				// Now adjust project folder
				if (drawingFiles.CurrentFile != null && drawingFiles.CurrentFile.ToString() != "")
					drawingFiles.CurrentFile.Set(newPath, drawingFiles.CurrentFile.Resolve(oldPath));

				// first change file refrences
				IDxFileReference [] fileRefs = drawingFiles.Files;
				int i;
				for (i = 0; i < fileRefs.Length; ++i)
				{
					IDxFileReference aFile = fileRefs[i];

					if (null == aFile)
						continue;

					aFile.Set(newPath, aFile.Resolve(oldPath));
				}

				// now change folder references
				IDxFolder[] folders = drawingFiles.Folders;
				int j;
				for (j = 0; j < folders.Length; ++j)
				{
					IDxFolder aFolder = folders[j];

					if (null == aFolder)
						continue;

					if (null == aFolder.Folder)
						continue;

					aFolder.Folder.Set(newPath, aFolder.Folder.Resolve(oldPath));

					// now change selected files with in that folder
					foreach (IDxFileReference aFileRef in aFolder.SelectedFiles)
					{
						aFileRef.Set(newPath, aFileRef.Resolve(oldPath));
					}

					// now change unselected files with in that folder
					foreach (IDxFileReference aFileRef in aFolder.UnSelectedFiles)
					{
						aFileRef.Set(newPath, aFileRef.Resolve(oldPath));
					}
				}

			}




		}

		/// <summary>
		/// Assign all IDxExtractionSettings properties (except Filename) of the
		/// source object to the target object.
		/// </summary>
		public void CopyFrom(IDxExtractionSettings xs)
		{
			if (null == xs)
				throw new ArgumentNullException("xs");

			m_verFile =		xs.Version;
			m_strFilename = xs.Filename;
			m_timestamp =	xs.Timestamp;
			m_filesize =	xs.Filesize;
		}

		/// <summary>ISerializable implementation.</summary>
		public virtual void GetObjectData(
			SerializationInfo info, StreamingContext context
		)
		{
			if (null != info )
			{
				System.Version tmpVer = m_verFile;

				if (null != tmpVer)
					info.AddValue( "verFile", tmpVer.ToString() );

				info.AddValue(
					"drawingDataExtractor",
					m_drawingDataExtractor
				);

				info.AddValue( 
					"report", 
					m_report 
				);

				info.AddValue( 
					"outputSettings",
					m_outputSettings 
				);

				info.AddValue( 
					"wizardSettings",
					m_wizardSettings 
				);
			}
		}

		public void Save(string filename)
		{
			if ((null == filename) || (0 == filename.Length))
				throw new System.ArgumentException(
					"Null or empty string not allowed", "filename"
				);

			Stream s = null;

			try 
			{
				s = File.Open(filename, FileMode.Create);
			
				BinaryFormatter bf = new BinaryFormatter();
 
				bf.Serialize(s, this );
			} 
			finally 
			{
				if (null != s)
					s.Close();
			}
 
			if (	Filename == null || Filename.Length == 0
					|| (0 != string.Compare(Filename, filename))
				)
				m_strFilename = filename;

			if (Filename != null && Filename.Length != 0)
			{
				FileInfo fi = new System.IO.FileInfo(Filename);
				if (null != fi)
				{
					m_timestamp = fi.LastWriteTime;
					m_filesize = (int)fi.Length; 
				}
			}
		}

		/// <summary>Serialize settings to a stream.</summary>
		public void Save(Stream stream)
		{
			if (null == stream)
				throw new System.ArgumentNullException("stream");

			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(stream, this); 

			FileStream fs = stream as FileStream;
			if (null != fs)
			{
				if (	(null == Filename)
						|| (0 == Filename.Length)
						|| (0 != string.Compare(Filename, fs.Name, true) )
					)
					m_strFilename = fs.Name;
			}

			stream.Flush();

			if (Filename != null && Filename.Length != 0)
			{
				FileInfo fi = new System.IO.FileInfo(Filename);
				if (null != fi)
				{
					m_timestamp = fi.LastWriteTime;
					m_filesize = (int)fi.Length; 
				}
			}
		}

		/// <summary>
		/// Method returns the template extension.
		/// </summary>
		public static string Extension()
		{
			return ".dxe";
		}

		/// <summary>
		/// Method returns an IDxExtractionSettings from a file.
		/// </summary>
		public static IDxExtractionSettings FromFile(string filename)
		{
			if (string.IsNullOrEmpty(filename))
				throw new System.ArgumentException(
					"Null or empty string not allowed", "filename"
				);

			DxExtractionSettings retDes = null;
			Stream s = null;
			
			retDes = null;	

			try
			{
				if (System.IO.Path.GetExtension(filename).ToLower() 
						== Template.Extension()
					)
				{
					Template tObj = Template.FromFile(filename);
					if (null == tObj)
						throw new System.Exception();

					return FromTemplate(tObj) as DxExtractionSettings;
				}
				
				s = File.Open(filename, FileMode.Open, FileAccess.Read, System.IO.FileShare.ReadWrite);

				retDes = (DxExtractionSettings) new BinaryFormatter { Binder = new SettingsBinder() }.Deserialize(s);

				if (null != retDes)
				{
					retDes.m_strFilename = filename;
					FileInfo fi = new System.IO.FileInfo(filename);
					retDes.m_filesize = (int)fi.Length; 
					DxReport report  = retDes.Report as DxReport;
					if (null != report)
						report.ObjectDisplayPair = retDes.WizardSettings.TypeNameAlias;
				}
			}
			catch (XmlException xe)
			{
				throw xe;
			}
			catch (SerializationException se)
			{
				throw se;
			}
			catch (IOException)
			{
				// Gets triggered if the file simply could not be found
				throw new IOException(filename);
			}
			catch (System.Exception e)
			{
				throw e;
			}
			finally
			{
				if (s != null)
					s.Close();
			}
 
			return retDes;
		}

		public static IDxExtractionSettings FromTemplate(Template templateObject, bool ingoreTypeDiscovery) 
		{ 
			return FromTemplate(templateObject, ingoreTypeDiscovery, false);
		}

		public static IDxExtractionSettings FromTemplate(Template templateObject ) 
		{ 
			return FromTemplate(templateObject,false);
		}

		/// <summary>
		/// New settings from a legacy .blk template: its drawings (or, with currentDrawingOnly or
		/// a template of the current drawing only, the working drawing), its extract flags, and
		/// its columns as the properties to extract, legacy names turned into the properties' global
		/// names. Unless type discovery is ignored, the working drawing's types are discovered and
		/// its blocks selected with those properties.
		/// </summary>
		public static IDxExtractionSettings FromTemplate(Template templateObject, bool ingoreTypeDiscovery, bool currentDrawingOnly)
		{
			if (null == templateObject)
				throw new ArgumentNullException("templateObject");

			DxExtractionSettings settings = new DxExtractionSettings();
			DxDrawingDataExtractor extractor = settings.DrawingDataExtractor as DxDrawingDataExtractor;
			DxDrawingDataExtractorSettings extractorSettings = extractor.Settings as DxDrawingDataExtractorSettings;
			extractorSettings.IsFromBlkFile = true;

			IDxExtractSettings templateSettings = templateObject.ExtractSettings;
			EvnoTec.ZaldeLix.DatabaseServices.Database workingDb = EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices.WorkingDatabase;
			if (null != templateSettings)
			{
				extractorSettings.ExtractFlags = templateSettings.ExtractFlags;
				IDxDrawingList drawings = templateSettings.Drawings;
				if (!currentDrawingOnly && null != drawings && !drawings.CurrentDwgOnly)
				{
					foreach (object item in drawings)
					{
						EvnoTec.ZaldeLix.DatabaseServices.Database db = item as EvnoTec.ZaldeLix.DatabaseServices.Database;
						string filename = null != db ? db.Filename : item as string;
						if (DxUtil.IsStringValid(filename))
							extractorSettings.DrawingList.AddFile(new DxFileReference(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(filename)), filename));
					}
				}
			}
			if (0 == extractorSettings.DrawingList.Files.Length && null != workingDb && DxUtil.IsStringValid(workingDb.Filename))
			{
				extractorSettings.DrawingList.AddFile(new DxFileReference(System.IO.Path.GetDirectoryName(workingDb.Filename), workingDb.Filename));
			}

			List<string> propertyNames = new List<string>();
			if (null != templateSettings && null != templateSettings.Columns)
			{
				foreach (IDxColumn column in templateSettings.Columns)
				{
					string newName = NewPropertyName(column.ColumnName);
					if (null != newName && !propertyNames.Contains(newName))
						propertyNames.Add(newName);
				}
			}
			settings.WizardSettings.SelectedPropertyNames = propertyNames;

			if (!ingoreTypeDiscovery && null != workingDb && extractor.DiscoverTypesAndProperties(workingDb))
			{
				List<string> typeNames = new List<string>();
				foreach (IDxTypeDescriptor desc in extractor.DiscoveredTypesAndProperties)
				{
					if (desc is BlockReferenceTypeDescriptor && desc.IsInUse)
					{
						typeNames.Add(desc.GlobalName);
						extractorSettings.BlkBlockNames.Add(((BlockReferenceTypeDescriptor)desc).BlockName);
					}
				}
				settings.WizardSettings.SelectedTypeNames = typeNames;
				extractorSettings.SetSelectedTypesAndProperties(extractor.DiscoveredTypesAndProperties, typeNames, propertyNames);
			}
			return settings;
		}

		/// <summary>
		/// The global name of the property a legacy column shows; null for the columns the report
		/// makes itself (the count).
		/// </summary>
		private static string NewPropertyName(string columnName)
		{
			switch (Template.upgradeGeneralPropGlobalName(columnName))
			{
				case "AcDxPropName_BlockName": return "AcDxObjectTypeName";
				case "AcDxPropName_BlockAlias": return "AcDxObjectTypeName";
				case "AcDxPropName_BlockRotation": return "Rotation";
				case "AcDxPropName_BlockPositionX": return "Position.X";
				case "AcDxPropName_BlockPositionY": return "Position.Y";
				case "AcDxPropName_BlockPositionZ": return "Position.Z";
				case "AcDxPropName_BlockScaleX": return "ScaleFactors.X";
				case "AcDxPropName_BlockScaleY": return "ScaleFactors.Y";
				case "AcDxPropName_BlockScaleZ": return "ScaleFactors.Z";
				case "AcDxPropName_EntityColor": return "Color";
				case "AcDxPropName_EntityHyperlinks": return "AcDxEntityHyperlink";
				case "AcDxPropName_EntityLayer": return "Layer";
				case "AcDxPropName_EntityLinetype": return "Linetype";
				case "AcDxPropName_EntityLineWeight": return "LineWeight";
				case "AcDxPropName_EntityPlotStyleName": return "PlotStyleName";
				case "AcDxPropName_Quantity": return null;
			}
			return columnName;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private static bool IsDoubleType(string newName)
		{
			if ((newName != "Position.X" &&
				newName != "Position.Y" &&
				newName != "Position.Z" &&
				newName != "ScaleFactors.X" &&
				newName != "ScaleFactors.Y" &&
				newName != "ScaleFactors.Z" &&
				newName != "Rotation") == true)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Deserialize settings from a stream.
		/// </summary>
		internal static IDxExtractionSettings LoadFromStream(Stream s, string filename)
		{
			DxExtractionSettings des;
            FileInfo fi;
            IDxExtractionSettings retDes = null;

			try
			{
				des = (DxExtractionSettings) new BinaryFormatter { Binder = new SettingsBinder() }.Deserialize(s);
				fi = new System.IO.FileInfo(filename);

				if (null != des && null != fi)
				{
					DateTime t = fi.LastWriteTime;
					des.m_timestamp = t;
					des.m_filesize = (int)fi.Length;
					des.m_strFilename = filename;
				}

				retDes = des;
			}
			catch (System.Exception e)
			{
				throw e;
			}
		
			return retDes;
		}
		
		/// <summary>
		/// Serialize settings to a stream.
		/// </summary>
		internal static void SaveToStream(IDxExtractionSettings es, ref Stream s)
		{
			try
			{
				IFormatter formatter = new BinaryFormatter();

				if (null != formatter)
					formatter.Serialize(s, es);
			}
			catch (System.Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Given a DxDwgList, update at dxe list. This method should be called only when in dxe dialog.
		/// </summary>
		internal void UpdateDxeContent()
		{
			// Not in realtime mode
			if (null == DrawingDataExtractor
					|| null == DrawingDataExtractor.Settings
					|| null == DrawingDataExtractor.Settings.DrawingList
				)
				return;
		
			// Realtime mode, live files only

			IDxFolder tmp_df;
			IDxFolder[] tmp_dfs = DrawingDataExtractor.Settings.DrawingList.Folders;

			if ((null == tmp_dfs) || (0 == tmp_dfs.GetLength(0)))
				return;

			for (int i = 0 ; i < tmp_dfs.Length ; ++i)
			{
				tmp_df = tmp_dfs[i];
				if ((null == tmp_df) || (true != tmp_df.LiveFolder))
					continue;

				System.Collections.Generic.IEnumerator<System.IO.FileInfo> en = tmp_df.GetEnumerator(tmp_df.Folder.ToString());
			
				tmp_df.SelectedFiles.Clear();
				{
					while (en.MoveNext())
					{
						System.IO.FileInfo tmpDfi = en.Current;

						// Convert to DxFileReference
						DxFileReference tmpDfr = new DxFileReference(tmp_df.Folder.ToString(), tmpDfi.FullName);

						// Make sure this drawing isn't in unselected list
						bool tmp_unselected = false;
						System.Collections.Generic.List<IDxFileReference>.Enumerator tmp_enUn = tmp_df.UnSelectedFiles.GetEnumerator();
						// .... not optimal ...
						while (tmp_enUn.MoveNext())
						{
							IDxFileReference tmp_dfr = tmp_enUn.Current;
							if ((null != tmp_dfr) && (tmp_dfr.ToString() == tmpDfr.ToString()))
							{
								tmp_unselected = true;
								break;
							}
						}

						if (false == tmp_unselected)
							tmp_df.SelectedFiles.Add(tmpDfr);
					}
				}
			}
		}

		//--- Public properties ---

		public virtual string Filename
		{
			get		{ return m_strFilename; }
			set		{ m_strFilename = value; }
		}

		public virtual System.Version Version
		{
			// This read only, can be read in through serializer.
			get		{ return m_verFile; }
		}

		public virtual DateTime Timestamp
		{
			get		{ return m_timestamp; }
		}

		public virtual long Filesize
		{
			get		{ return m_filesize; }
		}

		// Now part of v4.0
		public virtual IDxDrawingDataExtractor DrawingDataExtractor
		{
			get { return m_drawingDataExtractor; }
		}
		private IDxDrawingDataExtractor m_drawingDataExtractor;

		// Now part of v4.0
		public virtual IDxReport Report
		{
			get { return m_report; }
			set { m_report = value; }
		}
		private IDxReport m_report;

		// Now part of v4.0
		public virtual IDxOutputSettings OutputSettings
		{
			get { return m_outputSettings; }
			set { m_outputSettings = value; }
		}
		private IDxOutputSettings m_outputSettings;

		// Some extra information about the content of the settings which may 
		// be used in the UI.
		public virtual WizardSettings WizardSettings
		{
			get { return m_wizardSettings; }
		}
		private WizardSettings m_wizardSettings;
	}
}
