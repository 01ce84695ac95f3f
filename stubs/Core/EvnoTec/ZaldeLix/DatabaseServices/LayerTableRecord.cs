// Stand-in for the host's drawing database: a layer: its color, and whether it is off, frozen or
// locked. Entities on a layer that is off or frozen cannot be picked; those on a locked layer
// cannot be opened for write.
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class LayerTableRecord : SymbolTableRecord
    {
        private Color m_color = Color.FromColorIndex(ColorMethod.ByAci, 7);
        private bool m_off;
        private bool m_frozen;
        private bool m_locked;
        private bool m_plottable = true;
        private string m_description = "";

        public LayerTableRecord()
        {
        }

        /// <summary>
        /// A palette or true color; not ByLayer or ByBlock.
        /// </summary>
        public Color Color
        {
            get { return m_color; }
            set
            {
                AssertWriteEnabled();
                if (value == null || value.IsByLayer || value.IsByBlock)
                {
                    throw new Runtime.Exception(ErrorStatus.InvalidInput);
                }
                m_color = value;
            }
        }

        public bool IsOff
        {
            get { return m_off; }
            set
            {
                AssertWriteEnabled();
                m_off = value;
            }
        }

        public bool IsFrozen
        {
            get { return m_frozen; }
            set
            {
                AssertWriteEnabled();
                m_frozen = value;
            }
        }

        public bool IsLocked
        {
            get { return m_locked; }
            set
            {
                AssertWriteEnabled();
                m_locked = value;
            }
        }

        public bool IsPlottable
        {
            get { return m_plottable; }
            set
            {
                AssertWriteEnabled();
                m_plottable = value;
            }
        }

        public string Description
        {
            get { return m_description; }
            set
            {
                AssertWriteEnabled();
                m_description = value ?? "";
            }
        }

        internal override string DxfName
        {
            get { return "LAYER"; }
        }

        /// <summary>
        /// 62 color index (negative when off), 70 flags (1 frozen, 4 locked).
        /// </summary>
        internal override void AddDxfValues(List<TypedValue> values)
        {
            base.AddDxfValues(values);
            values.Add(new TypedValue(62, (short)(m_off ? -m_color.ColorIndex : m_color.ColorIndex)));
            values.Add(new TypedValue(70, (short)((m_frozen ? 1 : 0) | (m_locked ? 4 : 0))));
        }
    }
}
