// Stand-in for the host's drawing database: a section object (a plane cutting the 3D model). The
// host's drawings hold no 3D solids, so a section only keeps its state.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class Section : Entity
    {
        private SectionState m_state = SectionState.Plane;
        private bool m_isSlice;

        public Section()
        {
        }

        public SectionState State
        {
            get { return m_state; }
            set
            {
                AssertWriteEnabled();
                m_state = value;
            }
        }

        public bool IsSlice
        {
            get { return m_isSlice; }
            set
            {
                AssertWriteEnabled();
                m_isSlice = value;
            }
        }

        internal override string DxfName
        {
            get { return "SECTIONOBJECT"; }
        }
    }
}
