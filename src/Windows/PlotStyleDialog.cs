using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.Windows
{
    public sealed partial class PlotStyleDialog
    {
        private bool m_BIncludeByBlockByLayer;
        private string m_Splotstyle;

        public PlotStyleDialog()
        {
            // Defaults to true, so the ByBlock and ByLayer entries are listed unless turned off.
            m_BIncludeByBlockByLayer = true;
        }

        public DialogResult ShowDialog()
        {
            // Only a true modal result counts as OK; anything else is reported as Cancel.
            return ShowModal().Value ? DialogResult.OK : DialogResult.Cancel;
        }

        public bool IncludeByBlockByLayer
        {
            get { return m_BIncludeByBlockByLayer; }
            set { m_BIncludeByBlockByLayer = value; }
        }

        public string PlotStyle
        {
            get { return m_Splotstyle; }
            set { m_Splotstyle = value; }
        }
    }
}
