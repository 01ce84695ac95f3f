using EvnoTec.ZaldeLix.DataExtraction;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ComponentModel;
using System.Collections.Generic;
using System;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    public partial class BlockAttributePropertyDescriptor : PropertyDescriptorBase<BlockReference, String>
    {
        private String m_tag;

        String kKey = "BlockReferenceAttribute.";

        /// <summary>
        /// The base name is prefixed with "BlockReferenceAttribute." so attribute columns cannot
        /// collide with ordinary property names; the bare tag is kept for display.
        /// </summary>
        public BlockAttributePropertyDescriptor(String tagname, System.Attribute[] att)
            : base("BlockReferenceAttribute." + tagname, att)
        {
            m_tag = tagname;
        }

        public BlockAttributePropertyDescriptor(String tagname)
            : this(tagname, new System.Attribute[] { })
        {
        }

        #region other overrides

        /// <summary>
        /// Attribute values are read-only through this descriptor; any attempt to set one throws.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override string DisplayName => m_tag;

        public override string Category => LocalResources.GetString("AttributeCategoryName");

        #endregion
    }

    internal partial class BlockAttributePropertyProvider : IPropertyProvider
    {
        private static bool m_initialized;

        /// <summary>
        /// Registers the per-instance provider only when a BlockReference type descriptor is known
        /// to TypeManager. m_initialized is only read here, so each qualifying call adds another
        /// provider.
        /// </summary>
        public static void Init()
        {
            if (!m_initialized 
                && null != TypeManager.Instance[typeof(BlockReference)])
                TypeManager.Instance[typeof(BlockReference)].AddPerInstancePropertyProvider(new BlockAttributePropertyProvider());
        }

        /// <summary>
        /// Returns a tag not yet in tags and appends it to tags, so later calls see it as taken.
        /// For tags {"A","A1"} and baseTag "A" the loop tries "A1", then "A2", and returns "A2".
        /// Returns null when either argument is null.
        /// </summary>
        static internal string GenerateUniqueTagName(String baseTag, List<String> tags)
        {
            if (baseTag == null || tags == null)
                return null;
            String suggestedName = baseTag;
            int i = 1;
            if (tags.Contains(baseTag))	{
                while (tags.Contains(suggestedName = baseTag + (i++).ToString()));
            }
            tags.Add(suggestedName);
            return suggestedName;
        }
    }
}
