// Stand-in for the host's drawing database: the value of one attribute of a block reference, a text
// placed in the drawing and owned by the reference.
using System;
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class AttributeReference : DBText
    {
        private string m_tag = "";
        private bool m_invisible;

        public AttributeReference()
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

        public bool Invisible
        {
            get { return m_invisible; }
            set
            {
                AssertWriteEnabled();
                m_invisible = value;
            }
        }

        /// <summary>
        /// Takes the definition's tag, text, placement and visibility, the placement transformed by
        /// the transform (the block reference's).
        /// </summary>
        public void SetAttributeFromBlock(AttributeDefinition attributeDefinition, EvnoTec.ZaldeLix.Geometry.Matrix3d blockTransform)
        {
            AssertWriteEnabled();
            m_tag = attributeDefinition.Tag;
            m_invisible = attributeDefinition.Invisible;
            TextString = attributeDefinition.TextString;
            Position = blockTransform * attributeDefinition.Position;
            double sx = Math.Sqrt(blockTransform[0, 0] * blockTransform[0, 0] + blockTransform[1, 0] * blockTransform[1, 0]);
            Height = attributeDefinition.Height * (sx > 0.0 ? sx : 1.0);
            Rotation = attributeDefinition.Rotation + Math.Atan2(blockTransform[1, 0], blockTransform[0, 0]);
            WidthFactor = attributeDefinition.WidthFactor;
            Layer = attributeDefinition.Layer;
        }

        internal override string DxfName
        {
            get { return "ATTRIB"; }
        }

        /// <summary>
        /// 2 tag, 70 flags (1 invisible).
        /// </summary>
        internal override void AddDxfValues(List<TypedValue> values)
        {
            base.AddDxfValues(values);
            values.Add(new TypedValue(2, m_tag));
            values.Add(new TypedValue(70, (short)(m_invisible ? 1 : 0)));
        }
    }
}
