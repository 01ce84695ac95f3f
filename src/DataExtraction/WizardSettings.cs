using System;
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    /// <summary>
    /// Describes section settings.  Described in .NET API: WizardSettings Class.
    /// </summary>
    [Serializable]
    public class WizardSettings : System.Runtime.Serialization.ISerializable
	{
        #region Members

        /// <summary>
        /// The Display Options
        /// </summary>
        DisplayOptions m_displayOptions;

        /// <summary>
        /// The Default Display Options
        /// </summary>
        private DisplayOptions m_defaultOptions = DisplayOptions.Block | DisplayOptions.NonBlock |
                                                  DisplayOptions.DisplayUsedTypesOnly |
                                                  DisplayOptions.IncludeCurrentDrawing;

        /// <summary>
        /// The Unselected Categories list
        /// </summary>
        List<string> m_unselectedCategories;

        /// <summary>
        /// The Selected type names of entities
        /// </summary>
        List<string> m_selectedTypeNames;

        /// <summary>
        /// The Selected property names of entities
        /// </summary>
        List<string> m_selectedPropertyNames;

        /// <summary>
        /// The Entity type name alias
        /// </summary>
        Dictionary<string, string> m_typeNameAlias;

        /// <summary>
        /// The Property alias
        /// </summary>
        Dictionary<string, string> m_propertyNameAlias;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of the WizardSettings class.
        /// </summary>
        public WizardSettings()
		{
            this.m_displayOptions = m_defaultOptions;
            this.m_unselectedCategories = new List<string>();
            this.m_selectedTypeNames = new List<string>();
            this.m_selectedPropertyNames = new List<string>();
            this.m_typeNameAlias = new Dictionary<string, string>();
            this.m_propertyNameAlias = new Dictionary<string, string>();
        }

        /// <summary>
        /// Reads back the six keys GetObjectData writes; a missing list or dictionary starts
        /// empty, missing display options take the default ones.
        /// </summary>
        protected WizardSettings(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context
			)
		{
            object options = SerializationUtil.GetValue("displayOptions", typeof(DisplayOptions), info);
            this.m_displayOptions = null == options ? m_defaultOptions : (DisplayOptions)options;
            this.m_unselectedCategories = SerializationUtil.GetStringList("unselectedCategiries", info) ?? new List<string>();
            this.m_selectedTypeNames = SerializationUtil.GetStringList("selectedTypeNames", info) ?? new List<string>();
            this.m_selectedPropertyNames = SerializationUtil.GetStringList("selectedPropertyNames", info) ?? new List<string>();
            this.m_typeNameAlias = SerializationUtil.GetGenericDictionary<string, string>("typeNameAlias", info) ?? new Dictionary<string, string>();
            this.m_propertyNameAlias = SerializationUtil.GetGenericDictionary<string, string>("propertyNameAlias", info) ?? new Dictionary<string, string>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the object data
        /// </summary>
        /// <param name="info">SerializationInfo for serialization</param>
        /// <param name="context">And StreamingContext for serialization </param>
        public virtual void GetObjectData(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context
			)
		{
            // The deserialization constructor reads these six keys back.
            info.AddValue("displayOptions", this.m_displayOptions);
            // The stored key is spelled unselectedCategiries; a reader must use that exact
            // spelling to find the value.
            info.AddValue("unselectedCategiries", this.m_unselectedCategories);
            info.AddValue("selectedTypeNames", this.m_selectedTypeNames);
            info.AddValue("selectedPropertyNames", this.m_selectedPropertyNames);
            info.AddValue("typeNameAlias", this.m_typeNameAlias);
            info.AddValue("propertyNameAlias", this.m_propertyNameAlias);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the DisplayOptions for this wizard section.  Use a combination of the following enums
        /// ExtractBlocksFrom, ExtractFromOptions and ExtractFlags.  User can refine the list of 
        /// blocks and attributes used in this section with the first set of enums.  Only used in Object
        /// Selection Page of the Data Link Wizard (Merged Entities Section Only)  Described in .NET API:
        /// WizardSettings.DisplayOptions Property.
        /// </summary>
        public DisplayOptions DisplayOptions
        {
            get { return m_displayOptions; }
            // The setter stores the value with no check, so any combination of flags is accepted.
            set { m_displayOptions = value; }
        }

        /// <summary>
        /// Gets or sets the list of Unselected Categories for this wizard
        /// section.  Stores a list of the unselected categories names.  Only used
        /// in Category Selection Page of the Data Link Wizard.  Described in
        /// .NET API: WizardSettings.UnselectedCategories Property.
        /// </summary>
        public List<string> UnselectedCategories
        {
            get { return m_unselectedCategories; }
            // The list setters accept null and store it directly, and GetObjectData then writes
            // that null.
            set { m_unselectedCategories = value; }
        }

        /// <summary>
        /// Gets or sets the list of Selected Type Names for this wizard
        /// section.  Stores a list of the selected type names.  Only used in
        /// Table Selection, Category Selection, Object Selection, and include 
        /// Unselected Objects Pages of the Data Link Wizard.  Described in 
        /// .NET API: WizardSettings.SelectedTypeNames Property.    
        /// </summary>
        public List<string> SelectedTypeNames
        {
            get { return m_selectedTypeNames; }
            set { m_selectedTypeNames = value; }
        }

        /// <summary>
        /// Gets or sets the list of Selected Property Names for this wizard
        /// section.  Stores a list of the selected property names.  Only used in
        /// Table Selection, Category Selection, Object Selection, and Include 
        /// Unselected Category Pages of the Data Link Wizard.  Described in
        /// .NET API: WizardSettings.SelectedPropertyNames Property.
        /// </summary>
        public List<string> SelectedPropertyNames
        {
            get { return m_selectedPropertyNames; }
            set { m_selectedPropertyNames = value; }
        }

        /// <summary>
        /// Gets or sets the TypeName Alias of the objects.  Used on the 
        /// include unselected objects page of the wizard to create a 
        /// translation between property.subproperty and
        /// alias.subproperty format  Only used in Include Unselected Category 
        /// Pages of the Data Link Wizard.  Described in .NET API: 
        /// WizardSettings.TypeNameAlias Property.
        /// </summary>
        public Dictionary<string, string> TypeNameAlias
        {
            // The alias dictionaries are written as they stand, so any entries added by callers
            // are serialized with the settings.
            get { return m_typeNameAlias; }
            set { m_typeNameAlias = value; }
        }

        /// <summary>
        /// Gets or sets the Property Alias of the objects.  Used on the
        /// include unselected objects page of the wizard to create a 
        /// translation between property.subproperty and
        /// alias.subproperty format  Only used in Include Unselected Category 
        /// Pages of the Data Link Wizard.  Described in .NET API: 
        /// WizardSettings.PropertyNameAlias Property.
        /// </summary>
        public Dictionary<string, string> PropertyNameAlias
        {
            get { return m_propertyNameAlias; }
            set { m_propertyNameAlias = value; }
        }
        #endregion
   }
}
