// Stand-in for the host's drawing database: the definition of an attribute in a block: its tag,
// the prompt for its value and the default value (TextString), placed as a text in the block.
using System;
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class AttributeDefinition : DBText
    {
        private string m_tag = "";
        private string m_prompt = "";
        private bool m_invisible;
        private bool m_constant;
        private bool m_isMTextAttributeDefinition;
        private string m_mtextContents = "";

        public AttributeDefinition()
        {
        }

        /// <summary>
        /// Tags are kept in capitals, as the CAD keeps them.
        /// </summary>
        public string Tag
        {
            get { return m_tag; }
            set
            {
                AssertWriteEnabled();
                m_tag = (value ?? "").ToUpperInvariant();
            }
        }

        public string Prompt
        {
            get { return m_prompt; }
            set
            {
                AssertWriteEnabled();
                m_prompt = value ?? "";
            }
        }

        public bool Invisible
        {
            get { return m_invisible; }
            set
            {
                AssertWriteEnabled();
                m_invisible = value;
            }
        }

        public bool Constant
        {
            get { return m_constant; }
            set
            {
                AssertWriteEnabled();
                m_constant = value;
            }
        }

        /// <summary>
        /// A multiline attribute, whose text is the contents of MTextAttributeDefinition.
        /// </summary>
        public bool IsMTextAttributeDefinition
        {
            get { return m_isMTextAttributeDefinition; }
        }

        /// <summary>
        /// A new multiline text holding the multiline attribute's contents; null for a single
        /// line attribute.
        /// </summary>
        public MText MTextAttributeDefinition
        {
            get
            {
                if (!m_isMTextAttributeDefinition)
                {
                    return null;
                }
                MText text = new MText();
                text.Contents = m_mtextContents;
                return text;
            }
            set
            {
                AssertWriteEnabled();
                m_isMTextAttributeDefinition = value != null;
                m_mtextContents = value == null ? "" : value.Contents;
            }
        }

        internal override string DxfName
        {
            get { return "ATTDEF"; }
        }

        /// <summary>
        /// 2 tag, 3 prompt, 70 flags (1 invisible, 2 constant).
        /// </summary>
        internal override void AddDxfValues(List<TypedValue> values)
        {
            base.AddDxfValues(values);
            values.Add(new TypedValue(2, m_tag));
            values.Add(new TypedValue(3, m_prompt));
            values.Add(new TypedValue(70, (short)((m_invisible ? 1 : 0) | (m_constant ? 2 : 0))));
        }
    }
}
