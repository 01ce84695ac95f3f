using System;
using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.Windows
{
    /// <summary>ColorDialog</summary>
    public sealed partial class ColorDialog
    {
        /// <summary>
        /// Tabs available in the ColorDialog.
        /// </summary>
        [Flags]
        public enum ColorTabs
        {
            /// <summary>ACI tab</summary>
            ACITab = 1,
            /// <summary>TrueColor tab</summary>
            TrueColorTab = 2,
            /// <summary>Color book tab</summary>
            ColorBookTab = 4
        };
        /// <summary>
        /// Defaults: ByBlock/ByLayer included, no colour chosen, all tabs shown (1 | 2 | 4 = 7).
        /// </summary>
        private bool m_BIncludeByBlockByLayer;
        private EvnoTec.ZaldeLix.Colors.Color m_Ccolor;
        private ColorTabs m_CTtabs;

        /// <summary>
        /// Constructor of the ColorDialog class
        /// </summary>
        public ColorDialog()
        {
            m_BIncludeByBlockByLayer = true;
            // Color stays null until a caller sets it.
            m_Ccolor = null;
            m_CTtabs =  ColorTabs.ACITab | ColorTabs.TrueColorTab | ColorTabs.ColorBookTab;
        }
        /// <summary>
        /// Set ColorDialog Tabs
        /// </summary>
        /// <param name="value">Tabs to be showed</param>
        public void SetDialogTabs(ColorTabs value)
        {
            // Replaces the whole set rather than adding to it; combine flags, e.g. ACITab |
            // ColorBookTab gives 5.
            m_CTtabs = value;
        }
        /// <summary>
        /// Show Modal Dialog
        /// </summary>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult ShowDialog()
        {
            System.Windows.Forms.DialogResult dialogResult;
            // Only a true result maps to OK; false maps to Cancel.
            bool retResult = ShowModal().Value;
            if (!retResult) //Not return Ok
                dialogResult = DialogResult.Cancel;
            else
                dialogResult = DialogResult.OK;
            return dialogResult;
        }
        /// <summary>
        /// Runs the host's colour dialog with the tabs set, starting from Color; ByLayer and
        /// ByBlock are offered when IncludeByBlockByLayer is set. On OK the chosen colour is in
        /// Color.
        /// </summary>
        private System.Nullable<bool> ShowModal()
        {
            EvnoTec.ZaldeLix.Colors.Color color = m_Ccolor;
            if (Module1.zcedSetColorDialogTrueColor(ref color, m_BIncludeByBlockByLayer, (int)m_CTtabs) == 0)
                return false;
            m_Ccolor = color;
            return true;
        }
        /// <summary>
        /// Gets and Sets the Color
        /// </summary>
        public EvnoTec.ZaldeLix.Colors.Color Color
        {
            get { return m_Ccolor; }
            set { m_Ccolor = value; }
        }
        /// <summary>
        /// Sets whether ByBlock and ByLayer will be included in the Color dialog.
        /// </summary>
        public bool IncludeByBlockByLayer
        {
            get { return m_BIncludeByBlockByLayer; }
            set { m_BIncludeByBlockByLayer = value; }
        }
    };
}
