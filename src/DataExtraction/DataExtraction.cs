using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Text;
using EvnoTec.ZaldeLix.ComponentModel;
using EvnoTec.ZaldeLix.DataExtraction;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;
using Exception = EvnoTec.ZaldeLix.Runtime.Exception;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    public class DxProgressEventArgs : System.EventArgs
    {
        /// <field>Represents the name of the file currently being exported.</field>
        public string   FileName;
        /// <field>Specifies the total number of files that will be exported.</field>
        public int      TotalFileNum;
        /// <field>Specifies the index of currently exported file, index is 0-based.</field>
        public int      CurFileNum;
        /// <field>Specifies whether a user has requested the cancel procedure.</field>
        public bool     CancelExport;
        /// <field>Specifies whether a non-uniform block was encountered.</field>
        public bool     NonUniformBlock;

        /// <summary>Default constructor.</summary>
        public DxProgressEventArgs()
        {
            this.reset();
        }

        /// <summary> Sets all field of the object to their defaults.</summary>
        public void reset()
        {
            FileName = "";
            TotalFileNum = 0;
            CurFileNum = 0;
            CancelExport = false;
            NonUniformBlock = false;
        }
    }

    /// <summary>
    /// Holds the user-defined drawing data extractor settings.
    /// </summary>
    [Serializable()]
    public partial class DxDrawingDataExtractorSettings : IDxDrawingDataExtractorSettings, ISerializable
    {
        private IDxFileList m_fileList = new DxFileList();

        private List<IDxTypeDescriptor> m_selectedTypesAndProperties = new List<IDxTypeDescriptor>();
        private List<Handle> m_selectedObjectHandles = new List<Handle>();

        private ExtractFlags m_extractFlags;

        private Hashtable m_blockNameToImageMap = new Hashtable();

        /// <summary>
        /// The block-file state is not serialized. After deserialization this constructor does not
        /// run its field initializers, so m_blkBlockNames is null and m_isFromBlkFile is false.
        /// </summary>
        [NonSerialized]
        private bool m_isFromBlkFile = false;

        [NonSerialized]
        private List<string> m_blkBlockNames = new List<string>();

        protected DxDrawingDataExtractorSettings(SerializationInfo info, StreamingContext context)
        {
            m_fileList                  = (IDxFileList)info.GetValue("fileList", typeof(IDxFileList));
            m_selectedTypesAndProperties = (List<IDxTypeDescriptor>)             info.GetValue("selectedTypesAndProperties", typeof(List<IDxTypeDescriptor>));
            // Handles are stored as Int32 values, and HandleToLong truncates each 64-bit handle to
            // int. A handle above Int32.MaxValue will not come back the same after a round trip.
            m_selectedObjectHandles     = ((List<System.Int32>)info.GetValue("selectedObjectHandles", typeof(List<System.Int32>))).ConvertAll(LongToHandle);
            m_extractFlags              = (ExtractFlags)info.GetValue("extractFlags", typeof(ExtractFlags));
            m_blockNameToImageMap       = (Hashtable)info.GetValue("BlockNameToImageMap", typeof(Hashtable));
        }

        ///<summary>
        ///Default constructor; initializes the settings with default values.
        ///</summary>
        ///<remarks>
        /// Default values:
        ///   - All objects are selected for data extraction.
        ///   - No types are selected
        ///   - No properties are selected
        ///   - No Property filter, no inclusion filter, no exclusion filter, no column lookup flags.
        ///</remarks>
        public DxDrawingDataExtractorSettings()
        { }

        /// <summary>
        /// For each complete type name from the list of selected types, the method adds ODP's internal
        /// data descriptor (which knows how to extract custom data from the database object) and 
        /// a list of 'acceptable properties' to the 'selectedTypes' collection. Spreadsheet column names
        /// are is formed from the concatenation of type names (for complex types) and property name. 
        /// </summary>
        /// <param name="discoveredTypesAndProps">List of types and props discovered by ODP's table builder.</param>
        /// <param name="selectedTypeNames">List of type names that need to be extractd data for.</param>
        /// <param name="selectedPropertyNames">List of selected for extraction property names.</param>
        virtual public void SetSelectedTypesAndProperties(
            List<IDxTypeDescriptor> discoveredTypesAndProps,
            List<string> selectedTypeNames,
            List<string> selectedPropertyNames)
        {
            if (null == discoveredTypesAndProps)
                throw new System.ArgumentNullException("discoveredTypesAndProps");

            if (null == selectedTypeNames)
                throw new System.ArgumentNullException("selectedTypeNames");

            if (null == selectedPropertyNames)
                throw new System.ArgumentNullException("selectedPropertyNames");

            List<IDxTypeDescriptor> selectedTypes = new List<IDxTypeDescriptor>(selectedTypeNames.Count);

            foreach (string typeName in selectedTypeNames)
            {
                foreach (IDxTypeDescriptor newType in discoveredTypesAndProps)
                {
                    // The match is exact and ordinal-by-culture through CompareTo. Names with no
                    // discovered type are skipped without notice, and only the first type with a
                    // matching name is used.
                    if (0 == newType.GlobalName.CompareTo(typeName))
                    {
                        // Each selected type is copied and limited to the selected property names.
                        // The copies replace the previous selection all at once.
                        selectedTypes.Add(newType.CreateCopy(selectedPropertyNames));
                        break;
                    }
                }
            }
            SelectedTypesAndProperties = selectedTypes;
        }

        /// <summary>
        /// Written under the keys the deserialization constructor reads; handles are stored as
        /// Int32 values.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("fileList", m_fileList);
            info.AddValue("selectedTypesAndProperties", m_selectedTypesAndProperties);
            info.AddValue("selectedObjectHandles", m_selectedObjectHandles.ConvertAll(HandleToLong));
            info.AddValue("extractFlags", m_extractFlags);
            info.AddValue("BlockNameToImageMap", m_blockNameToImageMap);
        }

        private int HandleToLong(Handle hand)
        {
           // The cast keeps only the low 32 bits of the handle value.
           return (int)hand.Value;
        }

        private Handle LongToHandle(int val)
        {
            Handle hd = new Handle((long)val);
            return hd;
        }

        /// <summary>
        /// List of the unique drawings provided by user for data extraction.
        /// </summary>
        virtual public IDxFileList DrawingList 
        {
            get { return m_fileList; }

            set { m_fileList = value; }
        }

        /// <summary>
        /// Handles of the entities that are of interest for data extraction.
        /// </summary>
        virtual public List<Handle> SelectedObjects
        {
            get { return m_selectedObjectHandles; }

            set { m_selectedObjectHandles = value; }
        }

        virtual public List<IDxTypeDescriptor> SelectedTypesAndProperties 
        {
            get { return m_selectedTypesAndProperties; }

            set { m_selectedTypesAndProperties = value; }
        }

        virtual public ExtractFlags ExtractFlags
        {
            get { return m_extractFlags; }

            set { m_extractFlags = value; }
        }

        // Maps a block name (the key) to the data used when exporting
        // that block as an image (the value).
        virtual public Hashtable BlockToImageMap 
        {
            get { return m_blockNameToImageMap; }
        }


        internal bool IsFromBlkFile
        {
            get { return m_isFromBlkFile; }

            set { m_isFromBlkFile = value; }
        }

        internal List<string> BlkBlockNames
        {
            get { return m_blkBlockNames; }
        }
    }

    // This class translates strings into localized versions
    // Only for supported resources AcDbEntities, AcDbObjects, etc.
    internal partial class DxLocalizedNameHelper
    {
        // A dictionary which maps an assemble to resource manager
        protected static Dictionary<string, ResourceManager> m_resDict 
            = new Dictionary<string, ResourceManager>();

        public static ResourceManager GetAssemblyResourceManager( string assembly )
        {
            ResourceManager rm = null;
            m_resDict.TryGetValue(assembly, out rm);
            return rm;
        }

        public static string GetLocalizedName(string name, ResourceManager rm)
        {
            if ( ( null == name ) || ( name.Length == 0 ) )
            {
                throw new Exception(ErrorStatus.InvalidInput);
            }
            if (null == rm)
            {
                throw new Exception(ErrorStatus.InvalidInput);
            }

            string s = rm.GetString(name);
            // A missing or empty resource both come back as an empty string, so callers cannot
            // tell the two cases apart.
            if ( ( null != s ) && (s.Length>0) )
            {
                return s;
            }
            return "";
        }

        public static string GetLocalizedTypeName(Type type)
        {
            if( null == type )
            {
                return "";
            }
            string tagName = "Class." + type.FullName;


            // Resources are looked up under the key "Class.<full type name>". If no localized text
            // exists, the method falls back to the short type name.
            string strName = GetLocalizedName(tagName, type);

            if (null != strName && strName.Length > 0)
            {
                return strName;
            }
            return type.Name;
        }


        public static void SetAssemblyResourceManager(string assembly, ResourceManager rm)
        {
            m_resDict[assembly] = rm;
        }

        /// <summary>
        /// The localized text of the key from the resources registered for the type's assembly;
        /// empty when there are none or they do not have the key.
        /// </summary>
        public static string GetLocalizedName(string name, Type type)
        {
            if (null == type)
            {
                return "";
            }
            ResourceManager rm = GetAssemblyResourceManager(type.Assembly.GetName().Name);
            if (null == rm)
            {
                return "";
            }
            return GetLocalizedName(name, rm);
        }

        /// <summary>
        /// Registers the names of the drawing database's classes, properties and categories: the
        /// layer's resources, for the assembly that holds the database types and for this one.
        /// </summary>
        public static void Init()
        {
            ResourceManager rm = new ResourceManager(typeof(LocalResources));
            SetAssemblyResourceManager(typeof(DBObject).Assembly.GetName().Name, rm);
            SetAssemblyResourceManager(typeof(DxLocalizedNameHelper).Assembly.GetName().Name, rm);
        }


        static DxLocalizedNameHelper()
        {        }
    }

    internal class DynamicBlockPropertyProvider : IPropertyProvider
    {
        public virtual PropertyDescriptorCollection GetProperties(object instance)
        {
            PropertyDescriptorCollection props = new PropertyDescriptorCollection(new PropertyDescriptor[0]);

            if (null == instance)
            {
                return props;
            }

            // The check is an exact type match, so a subclass of BlockReference also throws here.
            // A null instance returns an empty collection instead.
            if (instance.GetType() != typeof(BlockReference))
            {
                throw new ArgumentException("Instance is not a block reference.");
            }

            BlockReference blkRef = instance as BlockReference;

            if (null != blkRef && blkRef.IsDynamicBlock)
            {
                using (DynamicBlockReferencePropertyCollection dynBlockProp = blkRef.DynamicBlockReferencePropertyCollection)
                {
                    if (null == dynBlockProp)
                    {
                        return props;
                    }

                    List<PropertyDescriptor> result = new List<PropertyDescriptor>(dynBlockProp.Count);

                    if (null == result)
                    {
                        return props;
                    }

                    // Only dynamic properties with Show set become columns. Each one gets a
                    // descriptor built from its name and units type.
                    foreach (DynamicBlockReferenceProperty dyn in dynBlockProp)
                    {
                        // This bit ensures visibility
                        if (null != dyn && dyn.Show)
                        {
                            result.Add(new DynamicBlockPropertyDescriptor(dyn.PropertyName, dyn.UnitsType));
                        }
                    }

                    props = new PropertyDescriptorCollection(result.ToArray());
                }
            }

            return props;
        }


        public static void Init()
        {
            // Registration happens at most once per process, and only after the type is known to
            // the TypeManager. Until that registration succeeds, later calls keep retrying.
            if (m_initialized)
                return;

            // It is possible to have other than this application TypeManagerr
            // in the process (for example, one that was created by some other app
            // under the same app domain). Thus we can not count on its
            // External or just started.
            // Check the type exists before attemping to add a provider to it.
            if (TypeManager.Instance != null &&
                TypeManager.Instance[typeof(BlockReference)] != null)
            {
                TypeManager.Instance[typeof(BlockReference)].AddPerInstancePropertyProvider(new DynamicBlockPropertyProvider());
                m_initialized = true;
            }
        }        
        static private bool m_initialized = false;
    }

    internal partial class MLeaderBlockAttributePropertyProvider : IPropertyProvider
    {
        /// <summary>
        /// One property per attribute of the block the multileader shows (constant ones too).
        /// </summary>
        public virtual PropertyDescriptorCollection GetProperties(object instance)
        {
            List<PropertyDescriptor> result = new List<PropertyDescriptor>();
            MLeader leader = instance as MLeader;
            if (null == leader || null == leader.Database || leader.BlockContentId.IsNull)
            {
                return new PropertyDescriptorCollection(result.ToArray());
            }
            using (ReadOnlyTransaction tr = new ReadOnlyTransaction(leader.Database))
            {
                BlockTableRecord btr = tr.GetObject(leader.BlockContentId) as BlockTableRecord;
                if (null != btr)
                {
                    List<string> tags = new List<string>();
                    foreach (ObjectId id in btr)
                    {
                        AttributeDefinition attdef = tr.GetObject(id) as AttributeDefinition;
                        if (null != attdef && !tags.Contains(attdef.Tag))
                        {
                            tags.Add(attdef.Tag);
                            result.Add(new MLeaderBlockAttributePropertyDescriptor(attdef.Tag));
                        }
                    }
                }
            }
            return new PropertyDescriptorCollection(result.ToArray());
        }

        static public void Init()
        {
            if (m_initialized)
                return;

            // It is possible to have other than this application TypeManagerr
            // in the process (for example, one that was created by some other app
            // under the same app domain). Thus we can not count on its
            // External or just started.
            // Check the type exists before attemping to add a provider to it.
            if (TypeManager.Instance != null &&
                TypeManager.Instance[typeof(MLeader)] != null)
            {
                TypeManager.Instance[typeof(MLeader)].AddPerInstancePropertyProvider(new MLeaderBlockAttributePropertyProvider());
                m_initialized = true;
            }
        }

        static private bool m_initialized = false;
    }

    internal class ObjectTypeNamePropertyDescriptor : PropertyDescriptorBase<DBObject, string>
    {
        public ObjectTypeNamePropertyDescriptor(Attribute[] att) :
            base("AcDxObjectTypeName", att)
        { }

        public ObjectTypeNamePropertyDescriptor() :
            this(new Attribute[0])
        { }

         public override object GetValue(object component)
         {
             if (null == component)
             {
                 return null;
             }

             if (component.GetType() == typeof(BlockReference))
             {
                 BlockReference br = component as BlockReference;
                 // Anonymous blocks whose names start with "*T" fall back to the localized type
                 // name. Other blocks report their readable name with any xref prefix removed.
                 if (null != br && null != br.Name && !br.Name.StartsWith("*T"))
                 {
                     string blkName = DxUtil.GetHumanReadableBlockName(br);

                     // Strip path, leave only block's name
                     if (blkName.Contains("|"))
                     {
                         // Only the text after the last '|' is kept. For example, "site|door"
                         // becomes "door".
                         blkName = blkName.Substring(blkName.LastIndexOf('|') + 1);
                     }

                     return blkName;
                 }
             }

             return DxLocalizedNameHelper.GetLocalizedTypeName(component.GetType());
         }

        static public void Init()
        {
            if (m_initialized)
                return;

            // It is possible to have other than this application TypeManagerr
            // in the process (for example, one that was created by some other app
            // under the same app domain). Thus we can not count on its
            // External or just started.
            // Check the type exists before attemping to add a provider to it.
            if (TypeManager.Instance != null &&
                TypeManager.Instance[typeof(DBObject)] != null)
            {
                TypeManager.Instance[typeof(DBObject)].AddProperty(new ObjectTypeNamePropertyDescriptor());
                m_initialized = true;
            }
        }

        public override void SetValue(object component, object value)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        override public string DisplayName
        {
            get
            {
                return LocalResources.GetString("ObjectTypeColumnName");
            }
        }

        override public string Category
        {
            get
            {
                return DxPropertyDescriptor.GetGeneralCategoryDisplayName();
            }
        }
        static private bool m_initialized = false;
    }

    internal partial class ObjectTypeGlobalNamePropertyDescriptor : PropertyDescriptorBase<DBObject, string>
    {
        public ObjectTypeGlobalNamePropertyDescriptor(Attribute[] att) :
            base("AcDxObjectTypeGlobalName", att)
        { }

        public ObjectTypeGlobalNamePropertyDescriptor() :
            this(new Attribute[0])
        { }

        /// <summary>
        /// The global name of the object's type descriptor: the block's key name for a block
        /// reference (but an anonymous table block), else the type's.
        /// </summary>
        public override object GetValue(object component)
        {
            if (null == component)
            {
                return null;
            }

            if (component.GetType() == typeof(BlockReference))
            {
                BlockReference br = component as BlockReference;
                if (null != br && null != br.Name && !br.Name.StartsWith("*T"))
                {
                    return BlockReferenceTypeDescriptor.GetKeyName(DxUtil.GetHumanReadableBlockName(br));
                }
            }

            return DxTypeDescriptor.GetKeyName(component.GetType());
        }

        static public void Init()
        {
            if (m_initialized)
                return;

            // It is possible to have other than this application TypeManagerr
            // in the process (for example, one that was created by some other app
            // under the same app domain). Thus we can not count on its
            // External or just started.
            // Check the type exists before attemping to add a provider to it.
            if (TypeManager.Instance != null &&
                TypeManager.Instance[typeof(DBObject)] != null)
            {
                TypeManager.Instance[typeof(DBObject)].AddProperty(new ObjectTypeGlobalNamePropertyDescriptor());
                m_initialized = true;
            }
        }

        public override void SetValue(object component, object value)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        override public string DisplayName
        {
            get
            {
                return LocalResources.GetString("ObjectTypeColumnName");
            }
        }

        override public string Category
        {
            get
            {
                return DxPropertyDescriptor.GetGeneralCategoryDisplayName();
            }
        }
        static private bool m_initialized = false;
    }

    internal class EntityHyperlinkPropertyDescriptor : PropertyDescriptorBase<Entity, string>
    {
        #region Constructors

        public EntityHyperlinkPropertyDescriptor(Attribute[] att) :
            base("AcDxEntityHyperlink", att)
        { }

        public EntityHyperlinkPropertyDescriptor() :
            this(new Attribute[0])
        { }

        #endregion

        public override object GetValue(object component)
        {
            Entity ent = component as Entity;
            if (null == ent)
            {
                return "";
            }

            HyperLinkCollection hyperlinks = ent.Hyperlinks;
            
            // Hyperlinks can be NULL and also contain NULLs
            if ( ( null != hyperlinks ) && ( hyperlinks.Count!=0) && ( null != hyperlinks[ 0 ] ) )
            {
                return hyperlinks[ 0 ].DisplayString;
            }

            return "";
        }

        // Adds the hyperlink property to all entities without
        // subclassing the property descriptor collection.
        static public void Init()
        {
            if (m_initialized)
                return;

            // It is possible to have other than this application TypeManagerr
            // in the process (for example, one that was created by some other app
            // under the same app domain). Thus we can not count on its
            // External or just started.
            // Check the type exists before attemping to add a provider to it.
            if (TypeManager.Instance != null &&
                TypeManager.Instance[typeof(Entity)] != null)
            {
                TypeManager.Instance[typeof(Entity)].AddProperty(new EntityHyperlinkPropertyDescriptor());
                m_initialized = true;
            }
        }

        public override void SetValue(object component, object value)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        override public string DisplayName
        {
            get
            {
                return LocalResources.GetString("ObjectHyperlinkColumnName");

            }
        }

        override public string Category
        {
            get
            {
                return DxPropertyDescriptor.GetGeneralCategoryDisplayName();
            }
        }

        static private bool m_initialized = false;        
    }

    class ExtractedData
    {
        public ExtractedData(Dictionary<string, object> nameValuePairs, List<ObjectId> path)
        {
            NameValuePairs = nameValuePairs;

            List<ObjectId> idPathList = new List<ObjectId>(path.Count);
            IdPath = idPathList ;
            IdPath.AddRange(path);
        }

        public ExtractedData(ExtractedData data, List<ObjectId> baseIdPath)
        {
            NameValuePairs = data.NameValuePairs;

            // The base path comes first and the data's own path is appended after it, so the last
            // element stays the innermost object. NameValuePairs is shared with the source data,
            // not copied.
            List<ObjectId> idPathList = new List<ObjectId>(data.IdPath.Count + baseIdPath.Count);
            IdPath = idPathList;
            IdPath.AddRange(baseIdPath);
            IdPath.AddRange(data.IdPath);
        }
        public ObjectId id
        {
            get
            {
                // This throws if IdPath is empty. Callers must supply at least one id.
                return ( IdPath[ IdPath.Count - 1 ] );
            }
        }

        public Dictionary<string, object> NameValuePairs;
        public List<ObjectId>             IdPath;
    }


    /// <summary>
    /// This class holds a file reference.
    /// A single file might be referenced with different relative and 
    /// absolute paths. Family references all this data.
    /// </summary>
    [Serializable()]
    public class DxFileReference : IDxFileReference, ISerializable
    {
        #region Member Variables

        /// <summary>
        /// The original path and filename for the reference.
        /// </summary>
        protected string m_original;

        /// <summary>
        /// The absoloute path and filename for the reference.
        /// </summary>
        protected string m_absolute;

        /// <summary>
        /// The special folder path and filename for the reference.
        /// </summary>
        protected string m_special;

        /// <summary>
        /// The relative path and filename for the reference.
        /// Note: this is relative to root directory of drawing 
        /// that references this resource.
        /// </summary>
        protected string m_relative;

        /// <summary>
        /// The environment string and filename for the reference.
        /// </summary>
        protected string m_environment;

        /// <summary>
        /// Last write time of a target file or directory
        /// </summary>
        private DateTime m_lastWriteTime;

        /// <summary>
        /// A hashset to match specials against
        /// </summary>
        [NonSerialized]
        protected static Dictionary<string, string> m_specialFolders
            = new Dictionary<string, string>();

        #endregion

        #region Public Interface (Constructors, Destructors, and Static)

        [DllImport("shlwapi.dll", EntryPoint = "PathRelativePathToW", CharSet = CharSet.Auto)]
        internal static extern bool PathRelativePathToW( 
            StringBuilder             pszPath,
            string                    pszFrom,
            [MarshalAs(UnmanagedType.U4)] int dwAttrFrom, 
            string                    pszTo,
            [MarshalAs(UnmanagedType.U4)] int dwAttrTo);

        /// <summary>
        /// The static constructor; builds the special folder lookup.
        /// </summary>
        static DxFileReference()
        {
            // Build searchable lookup keys
            Array values = Enum.GetValues(typeof(System.Environment.SpecialFolder));
            // Each key has the form "<Name>" and maps to the lower-cased path with no trailing
            // backslash. Folders that have no path on this machine are left out, so Resolve and
            // Set never match them.
            foreach (System.Environment.SpecialFolder specialFolder in values)
            {
                char[] trimChars = { '\\' };
                // Several enum names share one value, so their keys repeat. The indexer overwrites
                // instead of throwing on a repeated key.
                string path = Environment.GetFolderPath(specialFolder).ToLower().TrimEnd(trimChars);
                // Throw out special folders that are empty
                if (path.Length == 0)
                    continue;

                string specialKey = "<" + specialFolder.ToString() + ">";
                m_specialFolders[specialKey] = path;
            }
        }

        /// <summary>
        /// The serialization constructor.
        /// </summary>
        protected DxFileReference(SerializationInfo info, StreamingContext context)
        {
            m_original   = SerializationUtil.GetString("original", info);
            m_absolute   = SerializationUtil.GetString("absolute", info);
            m_special    = SerializationUtil.GetString("special", info);
            m_relative   = SerializationUtil.GetString("relative", info);
            m_environment= SerializationUtil.GetString("environment", info);
            m_lastWriteTime  = SerializationUtil.GetDateTime("time", info);
        }

        /// <summary>Constructor.</summary>
        /// <param name="target">
        /// Path to the external file or directory.
        /// </param>
        /// <param name="rootdir">
        /// Path to the drawing file that has a reference source to the target,
        /// referenced directory must exist and be either absolute or relative to
        /// the drawing's path.
        /// </param>
        public DxFileReference(string rootdir, string target)
        {
            Set(rootdir, target);
        }

        /// <summary>Constructor.</summary>
        /// <param name="rec">
        /// XML record containing external reference data.
        /// </param>
        public DxFileReference(Xrecord rec)
        {
            // A record with no original path counts as invalid and throws FileLoadException.
            if (this.FileIn(rec) != ErrorStatus.OK)
            {
                throw new System.IO.FileLoadException();
            }
        }

        /// <summary>
        /// Default constructor; initializes the object to empty.
        /// </summary>
        public DxFileReference()
        {
            Clear();
        }

        #endregion
            
        #region IDxfileReference interface
        
        /// <summary>
        /// The GetObjectData is called during serialization to 
        /// serialize any custom data you want maintained.
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        virtual public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("original",   m_original);
            info.AddValue("absolute",   m_absolute);
            info.AddValue("special",    m_special);
            info.AddValue("relative",   m_relative);
            info.AddValue("environment",m_environment);
            info.AddValue("time",       m_lastWriteTime);
        }

        // Work out the relative path based on the relative path, if specified
        // otherwise check if the absolute path is located the same as the parent
        // and finally fall back on the outside standby paths like original, special
        // and environment
        virtual public string Resolve(string rootdir)
        {
            // Check for a relative path
            if (!String.IsNullOrEmpty(m_relative))
            {
                string target;
                if (!String.IsNullOrEmpty(rootdir))
                {
                    StringBuilder appendTarget = new StringBuilder(rootdir);
                    appendTarget.Append("\\" + m_relative);
                    target = appendTarget.ToString();
                }
                else
                {
                    target = m_relative;
                }

                // Using dot slash hack is not permissible
                target = target.Replace("\\.\\", "\\");
                target = FindFile(target);

                if (target.Length > 0)
                    return target;
            }

            // Now absolute
            if ( !String.IsNullOrEmpty(m_absolute) )
            {
                string target = FindFile(m_absolute);
                if ( !String.IsNullOrEmpty(target) )
                    return target;
            }

            // Now original
            if ( !String.IsNullOrEmpty(m_original) )
            {
                string original = FindFile( m_original );
                if (!String.IsNullOrEmpty(original))
                    return original;
            }

            // Special Folders
            if ( !String.IsNullOrEmpty(m_special) )
            {
                string value;
                string key;
                // Only the first special-folder key found in m_special is tried. If that path is
                // missing, the break skips the other keys and the method returns empty.
                foreach (KeyValuePair<string,string> pair in m_specialFolders)
                {
                    value = pair.Value; key = pair.Key;
                    if (m_special.Contains(key))
                    {
                        string special = FindFile(m_special.Replace(key, value));
                        if (!String.IsNullOrEmpty(special))
                            return special;
                        break;
                    }
                }
            }

            return String.Empty;
        }

        virtual public bool Set(string rootdir, string target)
        {
            if (String.IsNullOrEmpty(target))
                throw new ArgumentException("Null or empty String^ not allowed", "target");

            if (String.IsNullOrEmpty(rootdir))
                throw new ArgumentException("Null or empty String^ not allowed", "rootdir");

            // Clear all settings
            Clear();

            // Only trailing separators are trimmed here, so a drive root like "C:\" keeps its
            // backslash. Trimming it would give "C:", which FileInfo resolves against the current
            // directory of that drive.
            if ( target.EndsWith("\\") && !target.EndsWith(":\\") )
            {
                char[] endingSlashes = { '\\' };
                target = target.TrimEnd(endingSlashes);
            }

            // Prevent path manipulation attacks
            FileInfo fi = new FileInfo(target);
            string targetPath = fi.FullName;

            if (fi.Exists)
            {
                m_lastWriteTime = fi.LastWriteTimeUtc;
            }
            else
            {
                DirectoryInfo di = new DirectoryInfo(target);
                if (!di.Exists)
                {
    		        // A target that exists as neither a file nor a directory is still kept, as
    		        // m_original only. The method returns false so the caller can tell, and
    		        // Resolve can still try that path later.
    		        m_original       = target;
                    m_lastWriteTime  = DateTime.MinValue;
                    //No error because we store invalid too
                    return false;
                }

                targetPath = di.FullName;
                m_lastWriteTime = di.LastWriteTimeUtc;
            }

            // Prevent path manipulation attacks
            DirectoryInfo di_root = new DirectoryInfo(rootdir);
            if (!di_root.Exists)
            {
                // If rootdir is missing on disk, the relative path is computed from the target's
                // own folder. For a directory target, that is its parent.
                rootdir = fi.DirectoryName;
            }

            // The purpose of the original path is to store
            // a record of the actual data as it exists in the database,
            // it is for debugging purposes
            m_original  = target;
            m_absolute  = targetPath;

            // If we are pointing at ourselves, the relative path
            // is to just refer back to ourselves and not build
            // a complicated relative path
			if ( String.Compare(rootdir, targetPath, true) == 0 )
				m_relative = ".";
			else
			{
				StringBuilder str = new StringBuilder(260); // MAX_PATH

				// Calculate the relative path from the root dir
				if (PathRelativePathToW(str, rootdir, 16 /* FILE_ATTRIBUTE_DIRECTORY */, targetPath, 0))
					m_relative = str.ToString();
    		}

            string lcPath = targetPath.ToLower();

            // Find the special folder we belong to
            foreach (KeyValuePair<string, string> pair in m_specialFolders)
            {
                string value = pair.Value;
                string key = pair.Key;

                if (value.Length > 0)
                {
                    if (lcPath.Contains(value + "\\"))
                    {
                        m_special = lcPath.Replace(value, key);
                        break;
                    }
                }
            }

            return true;
        }

        //Use for local resources in cloud (partner) 
        public void SetRelativePath(string relPath, string filename)
        {
            Clear();

            // All three paths are set to the same concatenated string. Resolve uses rootdir with
            // the relative value first.
            m_original    = relPath + filename;
            m_relative    = relPath + filename;
            m_absolute    = relPath + filename;
            m_special     = "";
            m_environment = "";
        }
        #endregion

        #region Utility Functions

        /// <summary>
        /// Returns the path and filename for the resource.
        /// </summary>
        /// <returns>The path to the file</returns>
        public override string ToString()
        {
    	    return m_original;
        }

        private void Clear()
        {
            m_environment = m_special = m_absolute = m_relative = m_original = "";
            m_lastWriteTime  = DateTime.MinValue;
        }

        private static string FindFile(string filename)
        {
            // Null or empty input returns empty without touching the file system. The result is a
            // full path, checked as a file first and then as a directory.
            if ( string.IsNullOrEmpty(filename) )
            {
                return string.Empty;
            }

            FileInfo fi = new FileInfo(filename);
            if (fi.Exists)
            {
                return fi.FullName;
            }

            DirectoryInfo di = new DirectoryInfo(filename);
            if (di.Exists)
            {
                return di.FullName;
            }

            return "";
        }

        internal ErrorStatus FileIn(Xrecord rec)
        {
            if (null == rec)
            {
                throw new System.ArgumentNullException("rec");
            }

            ResultBuffer buf = rec.Data;
            TypedValue[] vals = buf.AsArray();
            for(int i=0; i < vals.Length; i++)
            {
                TypedValue val = vals[i];
                switch(val.TypeCode)
                {
                    // The group codes map as follows: 1 is original, 2 is absolute, 3 is special,
                    // 4 is relative and 5 is environment. Other codes are ignored, and a repeated
                    // code overwrites the earlier value. FileOut writes the same codes.
                    case 1:
                        m_original =  val.Value as string;
                        break;

                    case 2:
                        m_absolute =  val.Value as string;
                        break;

                    case 3:
                        m_special =  val.Value as string;
                        break;

                    case 4:
                        m_relative =  val.Value as string;
                        break;

                    case 5:
                        m_environment =  val.Value as string;
                        break;
                }
            }

            // All original are mandated for data cleanliness 
            if(m_original != null && m_original.Length > 0)
            {
                return ErrorStatus.OK;
            }

            return ErrorStatus.InvalidInput;
        }

        internal ErrorStatus FileOut(Xrecord rec)
        {
            TypedValue[] data = 
            { 
                new TypedValue(1, m_original),
                new TypedValue(4, m_relative),
                new TypedValue(2, m_absolute),
                new TypedValue(3, m_special),
                new TypedValue(5, m_environment)
            };

            rec.Data = new ResultBuffer(data);
            return ErrorStatus.OK;
        }

        #endregion

        /// <summary>
        /// Last write time of a reference
        /// </summary>
        virtual public DateTime LastWriteTime
        {
            get
            {
                return m_lastWriteTime;
            }
            set
            {
                m_lastWriteTime = value;
            }
        }
    }
}
