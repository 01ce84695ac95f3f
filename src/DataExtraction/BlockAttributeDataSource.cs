/*
 * Exposes the attribute texts of block references as extra, per-instance properties for data
 * extraction. Init hooks BlockAttributePropertyProvider into TypeManager for BlockReference.
 * GetProperties then walks a reference's attributes and the block's constant attribute
 * definitions, naming each descriptor by its tag made unique through GenerateUniqueTagName.
 * BlockAttributePropertyDescriptor.GetValue repeats the same walk and naming over the attribute
 * references to find the text whose generated name equals its own. Both walks must therefore skip
 * the same entries in the same order.
 */
using EvnoTec.ZaldeLix.DataExtraction;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ComponentModel;
using System.Collections.Generic;
using System;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    public partial class BlockAttributePropertyDescriptor : PropertyDescriptorBase<BlockReference, String>
    {
        /// <summary>
        /// The unique tag this descriptor was created with; it is compared against regenerated
        /// names in GetValue and shown as DisplayName.
        /// </summary>
        private String m_tag;

        String kKey = "BlockReferenceAttribute.";

        /// <summary>
        /// The descriptor name is the tag with BlockReferenceAttribute. in front, e.g. tag DOOR
        /// gives BlockReferenceAttribute.DOOR.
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

        public override void SetValue(object component, object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override string DisplayName => m_tag;

        public override string Category => LocalResources.GetString("AttributeCategoryName");

        /// <summary>
        /// The text of the reference's attribute whose unique tag is this property's; null when
        /// it has none.
        /// </summary>
        public override object GetValue(object component)
        {
            BlockReference blockReference = component as BlockReference;
            if (null == blockReference || null == blockReference.Database)
            {
                return null;
            }
            // Reads the attribute references in a read-only transaction and rebuilds the unique
            // names from scratch on each call.
            using (ReadOnlyTransaction tr = new ReadOnlyTransaction(blockReference.Database))
            {
                List<String> tags = new List<String>();
                foreach (ObjectId id in blockReference.AttributeCollection)
                {
                    // Erased or invalid ids are skipped and never enter tags, as in GetProperties,
                    // so the numbering of duplicate tags lines up. For example, the second DOOR
                    // attribute is DOOR1 in both walks.
                    if (!id.IsValid || id.IsErased || id.IsEffectivelyErased)
                        continue;
                    AttributeReference attributeReference = tr.GetObject(id) as AttributeReference;
                    if (null != attributeReference
                        && m_tag == BlockAttributePropertyProvider.GenerateUniqueTagName(attributeReference.Tag, tags))
                    {
                        return attributeReference.TextString;
                    }
                }
            }
            return null;
        }

        #endregion
    }

    internal partial class BlockAttributePropertyProvider : IPropertyProvider
    {
        /// <summary>
        /// Guards against adding the provider more than once. It stays false until a BlockReference
        /// descriptor exists, so Init can usefully be called again later.
        /// </summary>
        private static bool m_initialized;

        /// <summary>
        /// Registers the per-instance provider once, when a BlockReference type descriptor is known
        /// to TypeManager.
        /// </summary>
        public static void Init()
        {
            if (!m_initialized 
                && null != TypeManager.Instance[typeof(BlockReference)])
            {
                TypeManager.Instance[typeof(BlockReference)].AddPerInstancePropertyProvider(new BlockAttributePropertyProvider());
                m_initialized = true;
            }
        }

        /// <summary>
        /// One property per attribute of the reference, under its tag made unique (a repeated
        /// tag gets 1, 2, ...), then one per constant attribute of the block, in the same naming.
        /// </summary>
        public virtual System.ComponentModel.PropertyDescriptorCollection GetProperties(object instance)
        {
            List<System.ComponentModel.PropertyDescriptor> result = new List<System.ComponentModel.PropertyDescriptor>();
            BlockReference blockReference = instance as BlockReference;
            if (null != blockReference && null != blockReference.Database)
            {
                using (ReadOnlyTransaction tr = new ReadOnlyTransaction(blockReference.Database))
                {
                    // One tags list serves both loops, so a constant definition whose tag repeats
                    // an attribute's tag gets a numbered name.
                    List<String> tags = new List<String>();
                    foreach (ObjectId id in blockReference.AttributeCollection)
                    {
                        if (!id.IsValid || id.IsErased || id.IsEffectivelyErased)
                            continue;
                        AttributeReference attributeReference = tr.GetObject(id) as AttributeReference;
                        if (null != attributeReference)
                            result.Add(new BlockAttributePropertyDescriptor(GenerateUniqueTagName(attributeReference.Tag, tags)));
                    }
                    // Constant definitions are read from the block table record rather than from
                    // the reference's attribute collection.
                    BlockTableRecord btr = tr.GetObject(blockReference.BlockTableRecord) as BlockTableRecord;
                    if (null != btr)
                    {
                        foreach (ObjectId entityId in btr)
                        {
                            if (!entityId.IsValid || entityId.IsErased || entityId.IsEffectivelyErased)
                                continue;
                            AttributeDefinition attributeDefinition = tr.GetObject(entityId) as AttributeDefinition;
                            if (null != attributeDefinition && attributeDefinition.Constant)
                                result.Add(new ConstBlockAttributePropertyDescriptor(GenerateUniqueTagName(attributeDefinition.Tag, tags)));
                        }
                    }
                }
            }
            return new System.ComponentModel.PropertyDescriptorCollection(result.ToArray());
        }

        static internal string GenerateUniqueTagName(String baseTag, List<String> tags)
        {
            // Null in either argument returns null and records nothing.
            if (baseTag == null || tags == null)
                return null;
            String suggestedName = baseTag;
            int i = 1;
            // The first use of a tag keeps it as is; later uses get the lowest free suffix from 1
            // up, e.g. with tags [A, A1] the base A yields A2. The chosen name is recorded, so the
            // next call sees it.
            if (tags.Contains(baseTag))	{
                while (tags.Contains(suggestedName = baseTag + (i++).ToString()));
            }
            tags.Add(suggestedName);
            return suggestedName;
        }
    }
}
