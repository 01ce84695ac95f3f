// Stand-in for the host's drawing database: one dynamic property of a dynamic block reference:
// its name and kind as the block defines them, and the value this reference has (the block's
// default until the reference sets its own). Values of distance, angle and area properties are
// doubles; angles are in radians.
using System;
using System.Globalization;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class DynamicBlockReferenceProperty
    {
        private readonly BlockReference m_owner;
        private readonly DynamicPropertyDefinition m_definition;

        internal DynamicBlockReferenceProperty(BlockReference owner, DynamicPropertyDefinition definition)
        {
            m_owner = owner;
            m_definition = definition;
        }

        public string PropertyName
        {
            get { return m_definition.Name; }
        }

        public string Description
        {
            get { return m_definition.Description; }
        }

        public DynamicBlockReferencePropertyUnitsType UnitsType
        {
            get { return m_definition.UnitsType; }
        }

        /// <summary>
        /// Shown to the user (in the property palette and to data extraction).
        /// </summary>
        public bool Show
        {
            get { return m_definition.Show; }
        }

        /// <summary>
        /// The block's visibility states are not modelled: every property is visible in the
        /// current one.
        /// </summary>
        public bool VisibleInCurrentVisibilityState
        {
            get { return true; }
        }

        public bool ReadOnly
        {
            get { return m_definition.ReadOnly; }
        }

        public ObjectId BlockId
        {
            get { return m_owner.ObjectId; }
        }

        /// <summary>
        /// Setting needs the reference open for write; a value of a numeric kind must convert to a
        /// double.
        /// </summary>
        public object Value
        {
            get
            {
                string text;
                if (!m_owner.TryGetDynamicValue(m_definition.Name, out text))
                {
                    text = m_definition.DefaultValue;
                }
                return m_definition.Parse(text);
            }
            set
            {
                if (m_definition.ReadOnly)
                {
                    throw new Runtime.Exception(ErrorStatus.NotApplicable);
                }
                m_owner.AssertWriteEnabled();
                object parsed = m_definition.Parse(Convert.ToString(value, CultureInfo.InvariantCulture));
                m_owner.SetDynamicValue(m_definition.Name, Convert.ToString(parsed, CultureInfo.InvariantCulture));
            }
        }
    }
}
