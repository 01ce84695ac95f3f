using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// A combo box whose selection change is raised by the owner, not by the control's own events.
    /// </summary>
    public class ComboBoxWrapper : ControlWrapper
    {
        private EventHandler m_selectionChanged;

        public event EventHandler SelectionChanged
        {
            add { m_selectionChanged += value; }
            remove { m_selectionChanged -= value; }
        }
        /// <summary>
        /// Copying the delegate to a local would avoid a race if a handler is removed between the
        /// null test and the call.
        /// </summary>
        public void raise_SelectionChanged(Object sender, EventArgs e)
        {
            if (null != m_selectionChanged)
            {
                m_selectionChanged(sender, e);
            }
        }

        /// <summary>
        /// these two code lines set the inner color to white, I follow the old pattern 
        /// to hard code it. : ( Another way maybe is to modify the CSS file for 
        /// the picklist class
        /// </summary>
        internal ComboBoxWrapper()
        {
            // Only inside the host window is the back colour set to the system window colour and
            // standard click and user paint turned off.
            if (ControlWrapper.InZcad)
            {
                Color color = Color.FromKnownColor(KnownColor.Window);
                base.BackColor = color;
                base.SetStyle(ControlStyles.StandardClick | ControlStyles.UserPaint, false);
            }
        }
        /// <summary>
        /// call the eventhandler
        /// </summary>
        internal void RaiseEvent_SelectionChanged()
        {
            raise_SelectionChanged(this, new EventArgs());
        }
        /// <summary>
        /// this messy way is inheriting from acad
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // For these two messages the wParam is cleared before default handling; other messages
            // pass through unchanged.
            if (43 == m.Msg || 44 == m.Msg)
            {
                m.WParam = IntPtr.Zero;
            }
            base.WndProc(ref m);
        }
    }

}
