/*
 * Describes one drawing object type for data extraction as a map of property descriptors keyed by
 * global name. The map is filtered through an exclusion list read once from an XML file beside the
 * assembly. Properties enter through AddProperty, which first expands point, vector and scale
 * values into X/Y/Z sub-properties and then keeps only entries passing IsValidExtractableProperty;
 * the first entry under a global name wins. Per-instance properties, such as block attributes, are
 * merged by scanning a database for matching objects. BlockReferenceTypeDescriptor narrows this to
 * references of one named block under its own key, and both support serialization and copying with
 * a subset of properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using System.Reflection;
using EvnoTec.ZaldeLix.ComponentModel;
using System.Collections;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    [Serializable]
    public partial class DxTypeDescriptor : IDxTypeDescriptor, ISerializable
    {
        /// <summary>
        /// Whether the type is selected for extraction; it is carried through serialization and
        /// copies.
        /// </summary>
        protected bool m_inUse;

        protected Type m_type;

        /// <summary>
        /// Descriptors keyed by global name; only entries that passed the exclusion filter are
        /// stored.
        /// </summary>
        protected Dictionary<string, IDxPropertyDescriptor> m_props;

        protected string m_displayName;

        /// <summary>
        /// Set when the exclusion list file is missing or unreadable.
        /// </summary>
        static protected bool m_bExclusionXmlLoadFailure;

        /// <summary>
        /// The five lists are shared by all instances and filled together by
        /// ReadExcludedListFromXml. They serve as sets, with each name as both key and value.
        /// </summary>
        static protected Hashtable m_excludedTypeList;

        static protected Hashtable m_excludedPropertyList;

        static protected Hashtable m_excludedPropertyTypeList;

        static protected Hashtable m_includedPropertyTypeList;

        static protected Hashtable m_includedSubPropertyTypeList;

        // Serializable overrides.

        protected DxTypeDescriptor(SerializationInfo info, StreamingContext context)
        {
            m_props = new Dictionary<String, IDxPropertyDescriptor>();
            m_displayName = "";

            // The type is stored by assembly-qualified name and resolved with Type.GetType; if it
            // cannot be resolved, m_type is null.
            String typeasstring = SerializationUtil.GetString("type", info);
            m_type = Type.GetType(typeasstring);
            m_props = SerializationUtil.GetPropertyDictionary("props", info);
            m_displayName = SerializationUtil.GetString("displayName", info);
            m_inUse = SerializationUtil.GetBoolean("inUse", info);
        }

        public DxTypeDescriptor(Type type)
        {
            m_props = new Dictionary<String, IDxPropertyDescriptor>();
            m_displayName = "";
            m_type = type;

            // The static properties of the type come first and pass through the same filter as
            // every later property; the localized display name is set afterwards.
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(type);
            AddProperties(pdc);
            //Localization
            m_displayName = DxLocalizedNameHelper.GetLocalizedTypeName(m_type);
        }

        // Default constructor
        public DxTypeDescriptor()
        {
            // Leaves m_type null, so GlobalName is empty and AddProperties(object) ignores every
            // object.
            m_props = new Dictionary<String, IDxPropertyDescriptor>();
            m_displayName = "";
        }

        protected virtual void AddProperties(PropertyDescriptorCollection pdc)
        {
            if (pdc != null)
            {
                foreach (PropertyDescriptor pd in pdc)
                {
                    // Skips names already present; AddProperty still applies its own check on the
                    // global name.
                    if (m_props.ContainsKey(pd.Name) == false)
                    {
                        DxPropertyDescriptor dxpd = new DxPropertyDescriptor(pd);
                        AddProperty(dxpd);
                    }
                }
            }
        }

        // Public Functions

        public virtual void AddProperties(object obj)
        {
            if (obj != null && m_type != null)
            {
                // An object of another type is rejected; a null object or a descriptor without a
                // type is ignored.
                if (!m_type.IsInstanceOfType(obj))
                {
                    throw new ArgumentException("Wrong object type");
                }
                else
                {
                    AddProperties(TypeDescriptor.GetProperties(obj));
                }
            }
        }

        public virtual void AddProperties(IDxTypeDescriptor td)
        {
            if (td != null)
            {
                foreach (KeyValuePair<String, IDxPropertyDescriptor> pair in td.PropertyMap)
                {
                    AddProperty(pair.Value);
                }
            }
        }

        public virtual void AddProperties(DatabaseWrapper dbw)
        {
            if (dbw == null)
                return;
            // Objects are scanned only when TypeManager has per-instance providers for the type,
            // as BlockAttributePropertyProvider.Init registers for BlockReference.
            if (HasPerInstanceProperties)
            {
                foreach (ObjectId objid in dbw.FindEntities(m_type, true))
                {
                    // Without an open read-only transaction, found objects are not read.
                    if (dbw.ReadOnlyTransaction != null)
                    {
                        AddProperties(dbw.ReadOnlyTransaction.GetObject(objid));
                    }
                }
            }
        }

        public virtual void AddProperty(IDxPropertyDescriptor prop)
        {
            // The first descriptor under a global name is kept. Later ones with the same name are
            // ignored entirely, their sub-properties included.
            if (m_props.ContainsKey(prop.GlobalName) == false)
            {
                if (typeof(Point3d) == prop.PropertyType ||
                    typeof(Vector3d) == prop.PropertyType ||
                    typeof(Point2d) == prop.PropertyType ||
                    typeof(Vector2d) == prop.PropertyType ||
                    typeof(Scale2d) == prop.PropertyType ||
                    typeof(Scale3d) == prop.PropertyType)
                {
                    // Sub-properties are added through AddProperty before the parent, each under
                    // its own filter, so X, Y or Z can be kept even if the parent itself is left
                    // out.
                    AddGeomSubProperties(prop);
                }

                if (prop.PropertyType == typeof(MText))
                {
                    AddMTextSubProperties(prop);
                }

                // Only now is the property stored, and only if the filter lets it through.
                if (IsValidExtractableProperty(prop))
                    m_props[prop.GlobalName] = prop;
            }
        }

        public virtual IDxTypeDescriptor CreateCopy(List<String> propGlobalNames)
        {
            // The clone shares the type, display name and in-use flag. Only the dictionary is
            // replaced, so changing the copy's property set leaves this one untouched, though the
            // descriptors themselves are the same objects.
            DxTypeDescriptor td = MemberwiseClone() as DxTypeDescriptor;
            if (td == null)
                return null;
            td.m_props = new Dictionary<String,IDxPropertyDescriptor>();
            // Null means copy every property.
            if (propGlobalNames == null)
            {
                foreach (KeyValuePair<String, IDxPropertyDescriptor> pair in m_props)
                    td.m_props[pair.Key] = pair.Value;
                return td;
            }
            IDxPropertyDescriptor idpd = null;
            // Names not present here are ignored, so the copy may hold fewer entries than
            // requested.
            foreach (String str in propGlobalNames)
            {
                idpd = null;
                if (m_props.TryGetValue(str, out idpd))
                    td.m_props[str] = idpd;
            }
            return td;
        }

        public virtual IDxTypeDescriptor CreateCopy()
        {
            // Pass on to the sister function resplacing propGlobalNames with null
            return this.CreateCopy(null);
        }

        public static String GetKeyName(Type type)
        {
            // A null type gives an empty key; otherwise the key is the full type name, e.g.
            // System.String.
            if (type == null)
                return "";
            return type.FullName;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Written under the keys the serialization constructor reads back: type, props,
            // displayName and inUse.
            string assemblyqualifiedname = m_type.AssemblyQualifiedName;
            if (info != null)
            {
                info.AddValue("type", assemblyqualifiedname);
                info.AddValue("props", m_props);
                info.AddValue("displayName", m_displayName);

                info.AddValue("inUse", m_inUse);
            }

        }

        public IDxPropertyDescriptor GetProperty(string globalName)
        {
            // Returns null for an unknown name instead of throwing.
            if (m_props.ContainsKey(globalName) == false)
            {
                return null;
            }
            else
            {
                return m_props[globalName];
            }
        }

        /// <summary>
        /// Determines whether or not a type is excluded from the list of types 
        /// in the selection dialog.
        /// </summary>
        public static bool IsExcludedType(String displayname)
        {
            //Load the list of excluded types if it hasn't been loaded yet.
            if (m_excludedTypeList == null)
            {
                // Loads all five lists at once. After a failed load they are empty rather than
                // null, so the file is not read again.
                ReadExcludedListFromXml();
            }

            // Matching is exact and case-sensitive.
            if (m_excludedTypeList != null && m_excludedTypeList.Contains(displayname))
            {
                return true;
            }
            else { return false; }
        }


        /// <summary>
        /// Removes by global name; a null or unknown descriptor is ignored.
        /// </summary>
        public virtual void RemoveProperty(IDxPropertyDescriptor prop)
        {
            if (prop != null && m_props.ContainsKey(prop.GlobalName) == true)
            {
                m_props.Remove(prop.GlobalName);
            }
        }

        protected void AddGeomSubProperties(IDxPropertyDescriptor baseProp)
        {
            if (baseProp != null)
            {
                // Sub-property display names come from localized format strings, with the parent's
                // display name as the argument.
                String baseDisplayName = baseProp.DisplayName;
                PropertyDescriptor pdesc = baseProp.PropertyDescriptor;
                if (pdesc != null)
                {
                    // Child properties are looked up by the exact names X, Y and Z, so 2D types,
                    // which have no Z child, simply get no Z entry.
                    PropertyDescriptorCollection childPdesc = pdesc.GetChildProperties();
                    PropertyDescriptor pdX = childPdesc.Find("X", false);
                    if (pdX != null)
                    {
                        AddProperty(new DxSubPropertyDescriptor(pdesc, pdX,
                            String.Format(LocalResources.GetString("SubPropertyDisplayName.X"), baseDisplayName)));
                    }

                    PropertyDescriptor pdY = childPdesc.Find("Y", false);
                    if (pdY != null)
                    {
                        AddProperty(new DxSubPropertyDescriptor(pdesc, pdY,
                            String.Format(LocalResources.GetString("SubPropertyDisplayName.Y"), baseDisplayName)));
                    }

                    PropertyDescriptor pdZ = childPdesc.Find("Z", false);
                    if (pdZ != null)
                    {
                        AddProperty(new DxSubPropertyDescriptor(pdesc, pdZ,
                            String.Format(LocalResources.GetString("SubPropertyDisplayName.Z"), baseDisplayName)));
                    }
                }
            }
        }

        protected void AddMTextSubProperties(IDxPropertyDescriptor baseProp)
        {
            if (baseProp != null)
            {
                String baseDisplayName = baseProp.DisplayName;
                PropertyDescriptor pdesc = baseProp.PropertyDescriptor;
                PropertyDescriptor hasFields = null;
                                
                if (hasFields != null)
                {
                    AddProperty(new DxSubPropertyDescriptor(pdesc, hasFields, baseDisplayName));
                }
            }
        }

        /// <summary>
        /// Checks a bare global name, so a listed Layer removes the Layer property from every type.
        /// </summary>
        private bool IsExcludedProperty(String displayname)
        {
            if (m_excludedPropertyList == null)
            {
                ReadExcludedListFromXml();
            }

            if (m_excludedPropertyList != null 
                && m_excludedPropertyList.Contains(displayname) == true)
            {
                return true;
            }
            else { return false; }
        }
        
        private bool IsObjectPropExcluded(IDxPropertyDescriptor prop)
        {
            bool retval = false;

            if (prop == null)
                return false;

            if (m_excludedPropertyList == null)
            {
                ReadExcludedListFromXml();
            }

            if (m_excludedPropertyList != null)
            {
                if (prop.PropertyDescriptor == null
                    || prop.PropertyDescriptor.ComponentType == null)
                {
                    return false;
                }
                else
                {
                    // Keys join the global name and a type full name with a dot. Both the
                    // property's component type and the described type are tried, e.g. Radius on a
                    // descriptor for N.Circle matches Radius.N.Circle.
                    if (m_excludedPropertyList.Contains(prop.GlobalName + "." + prop.PropertyDescriptor.ComponentType.FullName)
                        || m_excludedPropertyList.Contains(prop.GlobalName + "." + m_type.FullName))
                    {
                        retval = true;
                    }
                }
            }

            return retval;
        }

        private bool IsObjectPropIncluded(IDxPropertyDescriptor prop)
        {
            bool retval = false;

            if (prop == null)
                return false;

            if (m_includedPropertyTypeList == null)
            {
                ReadExcludedListFromXml();
            }

            if (m_includedPropertyTypeList != null)
            {
                if (prop.PropertyDescriptor == null
                    || prop.PropertyDescriptor.ComponentType == null)
                {
                    return false;
                }
                else
                {
                    // Same key scheme as the exclusion check, but tested against the included
                    // list.
                    if (m_includedPropertyTypeList.Contains(prop.GlobalName + "." + prop.PropertyDescriptor.ComponentType.FullName)
                        || m_includedPropertyTypeList.Contains(prop.GlobalName + "." + m_type.FullName))
                    {
                        retval = true;
                    }
                }
            }

            return retval;
        }

        private bool IsObjectSubPropIncluded(IDxPropertyDescriptor prop)
        {
            bool retval = false;

            if (prop == null)
                return false;

            if (m_includedSubPropertyTypeList == null)
            {
                ReadExcludedListFromXml();
            }

            // Only sub-properties qualify, and they are matched by their base property's global
            // name, so one entry includes the X, Y and Z of a point alike.
            DxSubPropertyDescriptor subpd = prop as DxSubPropertyDescriptor;
            if (subpd != null && m_includedSubPropertyTypeList != null)
            {
                if (prop.PropertyDescriptor == null
                    || prop.PropertyDescriptor.ComponentType == null)
                {
                    return false;
                }
                else
                {
                    if (m_includedSubPropertyTypeList.Contains(subpd.BaseGlobalName + "." + prop.PropertyDescriptor.ComponentType.FullName)
                        || m_includedSubPropertyTypeList.Contains(subpd.BaseGlobalName + "." + m_type.FullName))
                    {
                        retval = true;
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// The name of the exclusion list, a file beside the layer's assembly. It lists what the
        /// type and property lists leave out, and what they keep all the same:
        /// <![CDATA[
        /// <DataExtractionExclusions>
        ///   <ExcludedType name="type key name"/>
        ///   <ExcludedProperty name="global name, or global name.component type full name"/>
        ///   <ExcludedPropertyType name="full name of a property's value type"/>
        ///   <IncludedProperty name="global name.component type full name"/>
        ///   <IncludedSubProperty name="base global name.component type full name"/>
        /// </DataExtractionExclusions>
        /// ]]>
        /// </summary>
        public const string ExclusionListFileName = "DxExclusionList.xml";

        /// <summary>
        /// Fills the five lists from the exclusion list; when it is missing or cannot be read, the
        /// lists stay empty (nothing is left out) and m_bExclusionXmlLoadFailure is set.
        /// </summary>
        protected static void ReadExcludedListFromXml()
        {
            m_excludedTypeList = new Hashtable();
            m_excludedPropertyList = new Hashtable();
            m_excludedPropertyTypeList = new Hashtable();
            m_includedPropertyTypeList = new Hashtable();
            m_includedSubPropertyTypeList = new Hashtable();
            m_bExclusionXmlLoadFailure = false;
            try
            {
                // The file is looked for in the folder of the assembly that holds
                // DxTypeDescriptor.
                string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(DxTypeDescriptor).Assembly.Location), ExclusionListFileName);
                if (!System.IO.File.Exists(path))
                {
                    m_bExclusionXmlLoadFailure = true;
                    return;
                }
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(path);
                // Elements without a name attribute, and unknown element names, are skipped; a
                // repeated name collapses onto one key.
                foreach (System.Xml.XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    System.Xml.XmlElement element = node as System.Xml.XmlElement;
                    if (element == null || !element.HasAttribute("name"))
                        continue;
                    string name = element.GetAttribute("name");
                    switch (element.Name)
                    {
                        case "ExcludedType": m_excludedTypeList[name] = name; break;
                        case "ExcludedProperty": m_excludedPropertyList[name] = name; break;
                        case "ExcludedPropertyType": m_excludedPropertyTypeList[name] = name; break;
                        case "IncludedProperty": m_includedPropertyTypeList[name] = name; break;
                        case "IncludedSubProperty": m_includedSubPropertyTypeList[name] = name; break;
                    }
                }
            }
            catch (System.Exception)
            {
                // Any failure, such as malformed XML, keeps whatever entries were read before it
                // and sets the failure flag.
                m_bExclusionXmlLoadFailure = true;
            }
        }

        /// <summary>
        /// A property listed as included is kept (a sub-property through its base property);
        /// otherwise one excluded by name, by name on its type, or by its value type is left out.
        /// </summary>
        protected virtual bool IsValidExtractableProperty(IDxPropertyDescriptor prop)
        {
            // Null descriptors, and those with no value type, are never stored.
            if (prop == null || prop.PropertyType == null)
                return false;
            // Included entries take precedence over every exclusion.
            if (IsObjectPropIncluded(prop) || IsObjectSubPropIncluded(prop))
                return true;
            if (IsExcludedProperty(prop.GlobalName) || IsObjectPropExcluded(prop))
                return false;
            // The value-type list is non-null here because IsObjectPropIncluded has already loaded
            // all lists.
            return !m_excludedPropertyTypeList.Contains(prop.PropertyType.FullName);
        }

        public virtual bool HasPerInstanceProperties
        {
            get
            {
                // A type with no registered descriptor in TypeManager has no per-instance
                // properties.
                ITypeDescriptor typedesc = TypeManager.Instance[m_type];
                if (typedesc == null)
                    return false;
                return typedesc.HasPerInstancePropertyProviders;
            }
        }

        // Proprties

        public virtual bool IsInUse
        {
            get { return m_inUse; }
            set { m_inUse = value; }
        }

        /// <summary>
        /// The type's full name; block descriptors override it to give each block its own key.
        /// </summary>
        public virtual String GlobalName
        {
            get { return GetKeyName(m_type); }
        }

        public virtual String DisplayName
        {
            get { return m_displayName; }
            set { m_displayName = value; }
        }

        public virtual Dictionary<string, IDxPropertyDescriptor> PropertyMap
        {
            get
            {
                return m_props;
            }
        }

        /// <summary>
        /// Returns a fresh array, so callers can change it without touching the map; its order
        /// follows the dictionary.
        /// </summary>
        public virtual IDxPropertyDescriptor[] Properties
        {
            get
            {
                IDxPropertyDescriptor[] properties = new IDxPropertyDescriptor[m_props.Count];
                m_props.Values.CopyTo(properties, 0);
                return properties;
            }
        }

        public virtual Type Type
        {
            get { return m_type; }
        }
    }

    /// <summary>
    /// Describes references to one named block. Its key and display name come from the block name,
    /// and per-instance properties are merged only from references to that block.
    /// </summary>
    [Serializable]
    class BlockReferenceTypeDescriptor : DxTypeDescriptor
    {
       protected BlockReferenceTypeDescriptor(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the key written by GetObjectData, after the base fields.
            m_blockName = SerializationUtil.GetString("blockName", info);
        }
        
        String m_blockName;        

        public BlockReferenceTypeDescriptor(String blockName)
            : base(typeof(BlockReference))
        {
            m_blockName = blockName;
            // A null block name keeps the display name localized for BlockReference.
            if (null != blockName)
            {
                // Only the text after the last '|' is shown, e.g. Lib|Door displays as Door.
                if (m_blockName.Contains("|"))
                {
                    m_displayName = m_blockName.Substring(m_blockName.LastIndexOf('|') + 1);
                }
                else
                {
                    m_displayName = m_blockName;
                }
            }
        }

        public override void AddProperties(DatabaseWrapper dbw)
        {
            if (null != dbw)
            {
                // Each found reference is opened and its properties merged. It is then disposed in
                // the finally block, even if merging throws, for example on an object that is not
                // a BlockReference.
                foreach (ObjectId objid in dbw.FindBlockReferences(m_blockName))
                {
                    DBObject obj = null;
                    try
                    {
                        if (null != dbw.ReadOnlyTransaction)
                        {
                            obj = dbw.ReadOnlyTransaction.GetObject(objid);
                            AddProperties(obj);
                        }
                    }
                    finally
                    {
                        if (null != obj)
                        {
                            DBObject tempObj = obj;
                            tempObj.Dispose();
                            obj = null;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The prefix keeps a block's key apart from the plain BlockReference type key, e.g. block
        /// Door gives BlockReferenceTypeDescriptor.Door.
        /// </summary>
        public static string GetKeyName(String blockName)
        {
            return "BlockReferenceTypeDescriptor." + blockName;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base fields are written first, then the block name under the key the serialization
            // constructor reads.
            base.GetObjectData(info, context);
            if (info != null)
            {
                info.AddValue("blockName", m_blockName);
            }
        }

        public override string GlobalName
        {
            get { return GetKeyName(m_blockName); }
        }

        public string BlockName
        {
            get { return m_blockName; }
        }
    }
}
