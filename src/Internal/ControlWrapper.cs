using System;
using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// A WinForms control in which the host shows one of its native controls; m_pCtrl points at
    /// that native control. Outside the host (in a forms designer) there is no native control.
    /// </summary>
    public class ControlWrapper : Control
    {
        protected IntPtr m_pCtrl;

        /// <summary>
        /// True when the control runs inside the host application rather than in a designer.
        /// </summary>
        public static bool InZcad
        {
            get { return Module1.zcedIsInZcad(); }
        }
    }
}
