/*
 * Returns the text of a constant attribute on a block reference. It opens a read-only transaction,
 * runs the reference's attribute tags through the unique-tag generator, then walks the block
 * definition's entities. It returns the text of the constant attribute definition whose generated
 * tag equals this descriptor's DisplayName. Both passes share one tag list.
 */
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    internal class ConstBlockAttributePropertyDescriptor : BlockAttributePropertyDescriptor
    {
        public ConstBlockAttributePropertyDescriptor(string tagname, Attribute[] att)
            : base(tagname, att) {}

        /// <summary>
        /// Uses an empty attribute array when no attributes are given.
        /// </summary>
        public ConstBlockAttributePropertyDescriptor(string tagname)
            : this(tagname, new Attribute[0]) {}

        public override object GetValue(object component)
        {
            // A null component yields null rather than throwing.
            if (component == null)
            {
                return null;
            }
            else if (component.GetType() == typeof(EvnoTec.ZaldeLix.DatabaseServices.BlockReference))
            {
                // The exact-type test above means subclasses of BlockReference fall through to the
                // final null.
                BlockReference blockReference = (BlockReference)component;
                // Every GetObject call below goes through this one transaction, opened on the
                // reference's own database.
                using (ReadOnlyTransaction readOnlyTransaction = new ReadOnlyTransaction(blockReference.Database))
                {
                    AttributeCollection attributeCollection = blockReference.AttributeCollection;
                    if (null != attributeCollection)
                    {
                        // Capacity matches the attribute count, and the same list is passed to the
                        // constant-definition pass below.
                        List<string> list = new List<string>(attributeCollection.Count);
                        foreach (ObjectId id in attributeCollection)
                        {
                            // Invalid or erased ids are skipped before opening, both here and in
                            // the entity loop.
                            if (id.IsValid && !id.IsErased && !id.IsEffectivelyErased)
                            {
                                AttributeReference attributeReference = (AttributeReference)readOnlyTransaction.GetObject(id);
                                if (null != attributeReference)
                                {
                                    string uniqueTag = BlockAttributePropertyProvider.GenerateUniqueTagName(attributeReference.Tag, list);
                                }
                            }
                        }
                        // Constant values are read from the definitions in the block's own record
                        // rather than from the reference's attributes.
                        using (BlockTableRecord blockTableRecord = (BlockTableRecord)readOnlyTransaction.GetObject(blockReference.BlockTableRecord))
                        {
                            foreach (ObjectId entityId in blockTableRecord)
                            {
                                if (entityId.IsValid && !entityId.IsErased && !entityId.IsEffectivelyErased)
                                {
                                    using (Entity entity = (Entity)readOnlyTransaction.GetObject(entityId))
                                    {
                                        AttributeDefinition attributeDefinition = entity as AttributeDefinition;
                                        // Non-attribute entities and non-constant definitions are
                                        // ignored.
                                        if (null != attributeDefinition && attributeDefinition.Constant)
                                        {
                                            string constTag = BlockAttributePropertyProvider.GenerateUniqueTagName(attributeDefinition.Tag, list);
                                            // The first definition whose generated tag equals
                                            // DisplayName wins, so later duplicates are never
                                            // reached.
                                            if (DisplayName == constTag)
                                            {
                                                // Multiline definitions return their MText contents,
                                                // and single-line ones return their plain text
                                                // string.
                                                return attributeDefinition.IsMTextAttributeDefinition
                                                    ? attributeDefinition.MTextAttributeDefinition.Contents
                                                    : attributeDefinition.TextString;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached for non-BlockReference components, a null attribute collection, or when no
            // constant tag matches.
            return null;
        }
    }
}
