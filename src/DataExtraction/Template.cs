/*
 * Keeps an extraction template: its extract settings, table and extract-to-file settings and two
 * hide flags, saved to and loaded from .blk files with BinaryFormatter through a custom
 * ISerializable contract. Save and ToByteArray serialize the whole object, and FromFile and
 * FromByteArray deserialize it with a SettingsBinder. Templates written before the newest Version
 * are then run through upgradeGlobalNames, which renames their extractors, columns and
 * tracking-table columns to the current global names. The loaded folder and file name are static,
 * so they are shared by every Template and describe the most recent load.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using ZcadApp = EvnoTec.ZaldeLix.ApplicationServices.Core.Application;

namespace EvnoTec.ZaldeLix.DataExtraction
{
	#region compat_class SerializableDxTemplate
	[Serializable]
	public partial class Template : ISerializable
	{

		public IDxExtractSettings ExtractSettings
		{
			get { return m_extractSettings;}
			set { m_extractSettings = value;}
		}
		internal bool HideBlocksWithoutAttributes
		{
			get { return m_HideBlocksWithoutAttributes;}
			set { m_HideBlocksWithoutAttributes = value;}
		}
		internal bool HideBlockProperties
		{
			get { return m_HideBlockProperties;}
			set { m_HideBlockProperties = value;}
		}
		/// <summary>
		/// Created on first read, so this never returns null, even after Clear or when a stored
		/// template held no table settings.
		/// </summary>
		internal TableSettings TableSettings
		{
			get	
			{
				if(null == m_tableSettings)
				{
					m_tableSettings = new TableSettings();
				}
				return m_tableSettings;
			}
		}
		/// <summary>
		/// Created lazily in the same way as TableSettings, so callers never see null.
		/// </summary>
		internal ExtractToFileSettings ExtractToFileSettings
		{
			get
			{
				if(null == m_extractToFileSettings)
				{
					m_extractToFileSettings = new ExtractToFileSettings();
				}
				return m_extractToFileSettings;
			}
		}
		/// <summary>
		/// Static state, so this reports the folder of the last template loaded by any instance.
		/// </summary>
		internal string LoadFromDirectoryName
		{
			get { return m_LoadedFromDirectoryName;}
		}
		internal string LoadedTemplateName
		{
			get { return m_FullFileName;}
		}
		internal string SavedToDirectoryName
		{
			get {return m_SavedToDirectoryName;}
		}
		internal bool IsNew
		{
			get { return m_isNew;}
			set { m_isNew = value;}
		}
		#region impl_attr SerializableDxTemplateImpl::m_extractSettings
		/// <summary>
		/// Set to null by Clear, and ExtractSettings does not recreate it.
		/// </summary>
		private IDxExtractSettings m_extractSettings = new DxExtractSettings();
		#endregion
		#region impl_attr SerializableDxTemplateImpl::m_HideBlocksWithoutAttributes
		private bool m_HideBlocksWithoutAttributes;
		#endregion
		#region impl_attr SerializableDxTemplateImpl::m_HideBlockProperties
		/// <summary>
		/// Stored under the key "hideGeneralProperties", not under a key matching this name.
		/// </summary>
		private bool m_HideBlockProperties = true;
		#endregion
		#region impl_attr SerializableDxTemplateImpl::m_tableSettings
		private TableSettings m_tableSettings;
		#endregion
		#region impl_attr SerializableDxTemplateImpl::m_extractToFileSettings
		private ExtractToFileSettings m_extractToFileSettings;
		#endregion
		#region impl_attr SerializableDxTemplateImpl::sszLoadFromDirectoryName
		/// <summary>
		/// Set by FromByteArray to DWGPREFIX and then overwritten by FromFile when loading from a
		/// file.
		/// </summary>
		static private string m_LoadedFromDirectoryName = "";
		#endregion
		#region impl_attr SerializableDxTemplateImpl::sszSaveToDirectoryName
		private string m_SavedToDirectoryName="";
		#endregion
		#region impl_attr SerializableDxTemplateImpl::templateName
		/// <summary>
		/// Cleared by FromByteArray and set only by FromFile, so it stays empty for templates built
		/// from raw bytes.
		/// </summary>
		static private string m_FullFileName = "";
		#endregion

		#region impl_attr SerializableDxTemplateImpl::version
		/// <summary>
		/// The version the data was written with; upgradeGlobalNames compares it against RioZ047
		/// and raises it once the names are upgraded.
		/// </summary>
		private Version m_version = Version.RioZ047;
		#endregion
		#region impl_attribute SerializableDxTemplateImpl::m_currentVersion
		/// <summary>
		/// The version stamped on every save; the deserializing constructor leaves it at RioZ047.
		/// </summary>
		private Version m_currentVersion = Version.RioZ047;
		#endregion
		#region imp_attr SerializableDxTemplateImpl::m_isNew
		// it is only non-new if it is deserialized -OR-
		// newly serialized -OR-
		// newly copied from a non-new template
		[NonSerialized]
		private bool m_isNew;
		#endregion

		static Template()
		{
		}

		#region impl_imp_ctor SerializableDxTemplateImpl.sDxTemplateImpl(SerializationInfo, StreamingContext)
		/// <summary>
		/// Reads the same keys that GetObjectData writes, so a renamed key on either side would
		/// lose that value on load.
		/// </summary>
		protected Template(SerializationInfo info, StreamingContext context)
		{
			// Version is stored as an int, so the numeric order of the enum members is part of the
			// file format.
			m_version = (Version) info.GetInt32("version");
			m_extractSettings = SerializationUtil.GetValue("extractSettings", typeof(IDxExtractSettings), info) as IDxExtractSettings;
			m_HideBlockProperties = SerializationUtil.GetBoolean("hideGeneralProperties", info);
			m_HideBlocksWithoutAttributes = SerializationUtil.GetBoolean("hideBlocksWithNoAtts", info);
			m_tableSettings = SerializationUtil.GetValue("tableSettings", typeof(TableSettings), info) as TableSettings;
			m_extractToFileSettings = SerializationUtil.GetValue("extractToFileSettings", typeof(ExtractToFileSettings), info) as ExtractToFileSettings;
			m_SavedToDirectoryName = SerializationUtil.GetString("savedToDirectory", info);
			m_isNew = false;
		}
		#endregion
		#region imp_imp_ctor SerializableDxTemplateImpl.sDxTemplateImpl()
		public Template()
		{
			m_isNew = true;
		}
		#endregion

		public static string Extension() { return ".blk"; }

		#region imp_imp SerializableDxTemplateImpl::GetObjectData;
		/// <summary>
		/// Writes m_currentVersion rather than m_version, so a saved template is always stamped
		/// RioZ047 even if it was loaded from an older file. Serializing through this method also
		/// marks the template as not new.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if(null != info)
			{
				info.AddValue("version", m_currentVersion);
				info.AddValue("extractSettings", m_extractSettings);
				info.AddValue("hideBlocksWithNoAtts", m_HideBlocksWithoutAttributes);
				info.AddValue("hideGeneralProperties", m_HideBlockProperties);
				info.AddValue("tableSettings", m_tableSettings);
				info.AddValue("extractToFileSettings", m_extractToFileSettings);
				info.AddValue("savedToDirectory", m_SavedToDirectoryName);
			}
			m_isNew = false;
		}
		#endregion

		#region imp_imp SerializableDxTemplateImpl::Clear;
		/// <summary>
		/// Clears both static location fields, which resets them for every Template and not only
		/// this one.
		/// </summary>
		internal void Clear()
		{
			m_extractSettings = null;
			m_tableSettings = null;
			m_extractToFileSettings = null;

			m_LoadedFromDirectoryName = "";
			m_SavedToDirectoryName = "";
			m_FullFileName = "";
		}
		#endregion
		#region imp_imp SerializableDxTemplateImpl::Clone;
		/// <summary>
		/// Copies by a serialize/deserialize round trip. ToByteArray runs GetObjectData, which
		/// clears m_isNew, so the flag is saved before the call and restored after it. The copy
		/// then takes this template's flag, overriding the false that FromByteArray sets.
		/// </summary>
		internal Template Clone()
		{
			Template copy = null;
			bool tmpIsNew = m_isNew;    // don't actually want to set this.  It's not under our control
			byte[] buff = ToByteArray();
			m_isNew = tmpIsNew;
			if(null != buff)
			{
				copy = FromByteArray(buff);
				if(null != copy)
					copy.m_isNew = m_isNew;
			}
			return copy;
		}
		#endregion
		#region imp_imp_static SerializableDxTemplateImpl::FromByteArray
		/// <summary>
		/// Copies the blob into a memory stream and rewinds it, then deserializes with
		/// SettingsBinder. Older templates have their names upgraded before being returned.
		/// </summary>
		static internal Template FromByteArray(byte[] blob)
		{
			// A null blob throws here, because Length is read before the stream exists.
			MemoryStream ms = new System.IO.MemoryStream(blob.Length);
			if(null != ms)
			{
				BinaryWriter wtr = new BinaryWriter(ms);
				wtr.Write(blob);
				ms.Position = 0;
				IFormatter deserializeMemStream = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				deserializeMemStream.Binder = new SettingsBinder();
				Template newTemplate = deserializeMemStream.Deserialize(ms) as Template;
				wtr.Close();
				if(null != newTemplate)
				{
					newTemplate.upgradeGlobalNames();
					newTemplate.IsNew = false;
				};

				// A loaded template comes from DWGPREFIX
				string foldername = ZcadApp.GetSystemVariable("DWGPREFIX") as string;
				if(foldername.Length > 0 && Path.DirectorySeparatorChar != foldername[foldername.Length -1])
					foldername += Path.DirectorySeparatorChar;
				m_LoadedFromDirectoryName = foldername;
				m_FullFileName = "";
				return newTemplate;
			}
			return null;
		}
		#endregion
		#region imp_imp SerializableDxTemplateImpl::Save
		/// <summary>
		/// Returns true only when serialization finishes. Exceptions from File.Open or Serialize
		/// propagate to the caller, but the finally block still closes the stream.
		/// </summary>
		[return : MarshalAs(UnmanagedType.U1)]
		internal bool Save(string filename)
		{
			// Reads the last character of the directory name, so a filename with no directory part
			// fails here before any file is touched.
			string saveFilename = Path.GetDirectoryName(filename);
			m_SavedToDirectoryName = saveFilename;
			if(Path.DirectorySeparatorChar != m_SavedToDirectoryName[saveFilename.Length-1])
				m_SavedToDirectoryName += Path.DirectorySeparatorChar;

			Stream s = null;
			bool success = false;
			try
			{
				// FileMode.Create overwrites an existing file of that name.
				s = File.Open(filename, FileMode.Create);
				IFormatter serializeMemStream = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				if(null != serializeMemStream)
				{
					serializeMemStream.Serialize(s, this);
				}
				success = true;
			}
			finally
			{
				if(s != null)
					s.Close();
			}
			return success;
		}
		#endregion

		#region imp_imp SerializableDxTemplateImpl::ToByteArray
		/// <summary>
		/// The template serialized as a .blk file holds it.
		/// </summary>
		internal byte[] ToByteArray()
		{
			// The bytes are in the same format Save writes, so FromByteArray can read either.
			MemoryStream ms = new MemoryStream();
			IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			formatter.Serialize(ms, this);
			return ms.ToArray();
		}
		#endregion
		#region imp_imp_static SerializableDxTemplateImpl::FromFile
		/// <summary>
		/// The template a .blk file holds, its legacy names upgraded; the file's folder and name
		/// become the loaded template's.
		/// </summary>
		public static Template FromFile(string filename)
		{
			// Reading the file and calling FromByteArray must come before the location is set,
			// because FromByteArray sets the folder to DWGPREFIX and clears the name.
			Template template = FromByteArray(File.ReadAllBytes(filename));
			if(null != template)
			{
				string foldername = Path.GetDirectoryName(Path.GetFullPath(filename));
				if(Path.DirectorySeparatorChar != foldername[foldername.Length -1])
					foldername += Path.DirectorySeparatorChar;
				m_LoadedFromDirectoryName = foldername;
				m_FullFileName = Path.GetFullPath(filename);
			}
			return template;
		}
		#endregion

		/// <summary>
		/// The global name of a block attribute: the attribute property's name, the tag with the
		/// counter of its repeats after the first ("ID", "ID1", "ID2", ...), as the attribute
		/// properties of block references name them.
		/// </summary>
		internal static string TagToGlobalName(string tag, int counter)
		{
			return "BlockReferenceAttribute." + (0 == counter ? tag : tag + counter.ToString());
		}

		/// <summary>
		/// The global name of a dynamic block property, numbered as TagToGlobalName numbers tags.
		/// </summary>
		internal static string DynamicPropToGlobalName(string name, int counter)
		{
			return "BlockReferenceDynamicProperty." + (0 == counter ? name : name + counter.ToString());
		}

		/// <summary>
		/// The bare name in a legacy column name: the part after the last '.' (the display name
		/// when that is empty), upper-cased as tags are; the counter is left as it is.
		/// </summary>
		private static void stripNameNoise(string name, string displayname, ref string newName, ref int counter)
		{
			// For example, "Attributes.ID" gives "ID", and "Attributes." gives an empty string and
			// so falls back to the display name. A null name with a null display name yields "".
			string bare = null == name ? "" : name.Substring(name.LastIndexOf('.') + 1);
			if (0 == bare.Length && null != displayname)
				bare = displayname;
			newName = bare.ToUpper();
		}

		/// <summary>
		/// Maps each fixed legacy property name to its "AcDxPropName_" form, for example
		/// "EntityLayer" becomes "AcDxPropName_EntityLayer". Any other name, including one already
		/// upgraded, is returned unchanged.
		/// </summary>
		internal static string upgradeGeneralPropGlobalName(string name)
		{
			if("BlockName" == name)
				return "AcDxPropName_BlockName";
			if("BlockAlias" == name)
				return "AcDxPropName_BlockAlias";
			if("BlockRotation" == name)
				return "AcDxPropName_BlockRotation";
			if("BlockPositionX" == name)
				return "AcDxPropName_BlockPositionX";
			if("BlockPositionY" == name)
				return "AcDxPropName_BlockPositionY";
			if("BlockPositionZ" == name)
				return "AcDxPropName_BlockPositionZ";
			if("BlockScaleX" == name)
				return "AcDxPropName_BlockScaleX";
			if("BlockScaleY" == name)
				return "AcDxPropName_BlockScaleY";
			if("BlockScaleZ" == name)
				return "AcDxPropName_BlockScaleZ";
			if("EntityColor" == name)
				return "AcDxPropName_EntityColor";
			if("EntityHyperlinks" == name)
				return "AcDxPropName_EntityHyperlinks";
			if("EntityLayer" == name)
				return "AcDxPropName_EntityLayer";
			if("EntityLinetype" == name)
				return "AcDxPropName_EntityLinetype";
			if("EntityLineWeight" == name)
				return "AcDxPropName_EntityLineWeight";
			if("EntityPlotStyleName" == name)
				return "AcDxPropName_EntityPlotStyleName";
			return name;

		}

		/// <summary>
		/// Tries counters 0, 1, 2 and so on until the name is not a key in columns. For example, if
		/// "BlockReferenceAttribute.ID" is already taken, the result is
		/// "BlockReferenceAttribute.ID1". The caller adds each result to columns, so repeated tags
		/// get increasing numbers.
		/// </summary>
		private string upgradeAttributeGlobalName(string name, string displayname, Hashtable columns)
		{
			int i=0;
			string newName = null;
			stripNameNoise(name, displayname, ref newName, ref i);
			i=0;
			string tmp;
			do
			{
				tmp = TagToGlobalName(newName, i++);
			}while(columns.ContainsKey(tmp));
			return tmp;
		}
		/// <summary>
		/// Finds the first unused numbered name in the same way as upgradeAttributeGlobalName, but
		/// against the dynamic-property name table.
		/// </summary>
		private string upgradeDynamicPropGlobalName(string name, string displayname, Hashtable columns)
		{
			int i=0;
			string newName = null;
			stripNameNoise(name, displayname, ref newName, ref i);
			i=0;
			string tmp;
			do
			{
				tmp = TagToGlobalName(newName, i++);
			}while(columns.ContainsKey(tmp));
			return tmp;
		}


		/// <summary>
		/// Runs only for templates older than RioZ047 that have extractors. It rebuilds the
		/// extractor list with general-property extractors renamed, then rebuilds the columns.
		/// Attribute and dynamic-property columns are numbered separately, and every other column
		/// gets the general-name mapping. Any tracking-table column with a column's old name is
		/// renamed to its new name, and the four key columns get the "AcDx" prefix.
		/// </summary>
		private void upgradeGlobalNames()
		{
			if((int)m_version < (int)Version.RioZ047 && null != ExtractSettings && null != ExtractSettings.Extractors)
			{
				DxPropertyExtractors extractors = new DxPropertyExtractors(ExtractSettings.Extractors.Count);
				foreach(IDxPropertyExtractor extractor in ExtractSettings.Extractors)
				{
					if(typeof(DxGeneralPropertyExtractor) == extractor.GetType())
					{
						(extractor as DxGeneralPropertyExtractor).Name = upgradeGeneralPropGlobalName(extractor.Name);
					}
					extractors.Add(extractor);
				}
				ExtractSettings.Extractors = extractors;
				if(null != ExtractSettings.Columns)
				{
					Hashtable attColumns = new Hashtable(ExtractSettings.Columns.Count);
					Hashtable dynColumns = new Hashtable(ExtractSettings.Columns.Count);
					DxColumns columns = new DxColumns(ExtractSettings.Columns.Count);
					string tmpName;
					foreach(IDxColumn column in ExtractSettings.Columns)
					{
						// Only objects whose exact type is DxColumn are copied into the new column
						// list. Columns of any other type are not added to it.
						if(typeof(DxColumn) == column.GetType())
						{
							DxColumn dxcol = column as DxColumn;
							if("BlockAttributes" == dxcol.ExtractorName)
							{
								tmpName = upgradeAttributeGlobalName(dxcol.ColumnName, dxcol.DisplayName, attColumns);
								attColumns[tmpName] = dxcol;
								dxcol.ExtractorName = "AcDxPropName_BlockAttributes";
							}
							else if("DynamicBlockProperties" == dxcol.ExtractorName)
							{
								tmpName = upgradeDynamicPropGlobalName(dxcol.ColumnName, column.DisplayName, dynColumns);
								dynColumns[tmpName] = dxcol;
								dxcol.ExtractorName = "AcDxPropName_DynamicBlockProperties";
							}
							else
							{
								dxcol.ExtractorName = upgradeGeneralPropGlobalName(dxcol.ExtractorName);
								tmpName = upgradeGeneralPropGlobalName(dxcol.ColumnName);
							}
							// The tracking-table column must be renamed before dxcol.ColumnName
							// changes, because it is looked up by the old name.
							if(ExtractSettings.TrackingTable != null && ExtractSettings.TrackingTable.Columns.Contains(dxcol.ColumnName))
							{
								ExtractSettings.TrackingTable.Columns[dxcol.ColumnName].ColumnName = tmpName;
							}
							dxcol.ColumnName = tmpName;
							columns.Add(dxcol);
						}

					}
					ExtractSettings.Columns = columns;
					if(ExtractSettings.TrackingTable != null)
					{
						string[] keysOrig = new string[] {"KeyId", "FileName", "HandleData", "ClassName"};
						string[] keysReplace = new string[] {"AcDxKeyId", "AcDxFileName", "AcDxHandleData", "AcDxClassName"};
						for(int index=0;index < keysOrig.Length;index++)
						{
							if(ExtractSettings.TrackingTable.Columns.Contains(keysOrig[index]))
							{
								ExtractSettings.TrackingTable.Columns[keysOrig[index]].ColumnName = keysReplace[index];
							}
						}
					}
				}
				// Raising the version means a later load or clone of this object does not upgrade
				// the names a second time.
				m_version = Version.RioZ047;
			}
		}

		/// <summary>
		/// Compared by integer value, and also stored as an int, so new versions must be added at
		/// the end.
		/// </summary>
		enum Version
		{
			RioPreBeta2,
			RioBeta2,
			RioPostBeta2,
			RioZ047
		}

		#region impl_attr_static SerializableDxTemplateImpl::legacyPropNameMap
		[NonSerialized]
		static private Hashtable m_legacyPropNameMap = null;
		[NonSerialized]
		static private Regex m_re;
		#endregion

		/// <summary>
		/// Built on first use. The localized resource strings for the eight block properties are
		/// added first. Each English name is added only when it is not already a key, since
		/// Hashtable.Add throws on a duplicate key, which happens when the localized text equals
		/// the English text.
		/// </summary>
		internal static Hashtable LegacyPropNameMap
		{
			get
			{
				if(null == m_legacyPropNameMap)
				{
					m_legacyPropNameMap = new Hashtable(16);
					m_legacyPropNameMap.Add(LocalResources.GetString("IDS_BL_X" ), "AcDxPropName_BlockPositionX");
					m_legacyPropNameMap.Add(LocalResources.GetString("IDS_BL_Y" ), "AcDxPropName_BlockPositionY");
					m_legacyPropNameMap.Add(LocalResources.GetString("IDS_BL_Z" ), "AcDxPropName_BlockPositionZ");
					m_legacyPropNameMap.Add(LocalResources.GetString("IDS_BL_LAYER" ), "AcDxPropName_EntityLayer");
					m_legacyPropNameMap.Add(LocalResources.GetString("IDS_BL_ORIENT" ), "AcDxPropName_BlockRotation");
					m_legacyPropNameMap.Add(LocalResources.GetString("IDS_BL_XSCALE" ), "AcDxPropName_BlockScaleX");
					m_legacyPropNameMap.Add(LocalResources.GetString("IDS_BL_YSCALE" ), "AcDxPropName_BlockScaleY");
					m_legacyPropNameMap.Add(LocalResources.GetString("IDS_BL_ZSCALE" ), "AcDxPropName_BlockScaleZ");
					string englishName;
					englishName = "X insertion point";
					if(!m_legacyPropNameMap.ContainsKey(englishName))
						m_legacyPropNameMap.Add(englishName, "AcDxPropName_BlockPositionX");
					englishName = "Y insertion point";
					if(!m_legacyPropNameMap.ContainsKey(englishName))
						m_legacyPropNameMap.Add(englishName, "AcDxPropName_BlockPositionY");
					englishName = "Z insertion point";
					if(!m_legacyPropNameMap.ContainsKey(englishName))
						m_legacyPropNameMap.Add(englishName, "AcDxPropName_BlockPositionZ");
					englishName = "Layer";
					if(!m_legacyPropNameMap.ContainsKey(englishName))
						m_legacyPropNameMap.Add(englishName, "AcDxPropName_EntityLayer");
					englishName = "Orient";
					if(!m_legacyPropNameMap.ContainsKey(englishName))
						m_legacyPropNameMap.Add(englishName, "AcDxPropName_BlockRotation");
					englishName = "X scale";
					if(!m_legacyPropNameMap.ContainsKey(englishName))
						m_legacyPropNameMap.Add(englishName, "AcDxPropName_BlockScaleX");
					englishName = "Y scale";
					if(!m_legacyPropNameMap.ContainsKey(englishName))
						m_legacyPropNameMap.Add(englishName, "AcDxPropName_BlockScaleY");
					englishName = "Z scale";
					if(!m_legacyPropNameMap.ContainsKey(englishName))
						m_legacyPropNameMap.Add(englishName, "AcDxPropName_BlockScaleZ");
				}
				return m_legacyPropNameMap;
			}
		}
	}
	#endregion
}
