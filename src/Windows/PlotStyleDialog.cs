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

        /// <summary>
        /// Runs the host's plot style dialog over the active drawing's named plot styles,
        /// starting from PlotStyle. On OK the chosen style's name is in PlotStyle.
        /// </summary>
        private bool? ShowModal()
        {
            string plotStyle = m_Splotstyle;
            if (Module1.zcedPlotStyleDialog(ref plotStyle, m_BIncludeByBlockByLayer) == 0)
                return false;
            m_Splotstyle = plotStyle;
            return true;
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
