/*
 * Carries a window state and two int sizes as event data. The three read-only fields are set once
 * in the constructor and each property only returns one of them, so every handler sees the values
 * as they were when the args were made.
 */
using System;
using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.Internal.Reactors
{
    /// <summary>
    /// The state and client size a window was sized to.
    /// </summary>
    public class ApplicationMainWindowStateChangedEventArgs : EventArgs
    {
        private readonly FormWindowState m_state;
        private readonly int m_width;
        private readonly int m_height;

        /// <summary>
        /// Stores the values unchecked, so a zero or negative width or height is kept as given.
        /// </summary>
        public ApplicationMainWindowStateChangedEventArgs(FormWindowState state, int width, int height)
        {
            m_state = state;
            m_width = width;
            m_height = height;
        }

        public FormWindowState State
        {
            get { return m_state; }
        }

        public int Width
        {
            get { return m_width; }
        }

        public int Height
        {
            get { return m_height; }
        }
    }
}
