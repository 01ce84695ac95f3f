/*
 * Carries one raw window message, with its graphics-system marker, to device-input handlers;
 * everything is fixed when it is built, except Handled, which a handler can set.
 */
using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class DeviceInputEventArgs : EventArgs
    {

        private bool m_Handled;

        private IntPtr m_gsMarker;

        private int m_message;

        private IntPtr m_wparam;

        private IntPtr m_lparam;

        public bool Handled
        {
            get
            {
                return m_Handled;
            }
            set
            {
                m_Handled = value;
            }
        }

        public IntPtr LParam
        {
            get
            {
                return m_lparam;
            }
        }

        public IntPtr WParam
        {
            get
            {
                return m_wparam;
            }
        }

        public int Message
        {
            get
            {
                return m_message;
            }
        }

        public IntPtr GraphicsSystemMarker
        {
            get
            {
                return m_gsMarker;
            }
        }

        /// <summary>
        /// The integer arguments are widened to IntPtr: gsMarker and lparam go through the int
        /// constructor, so a negative lparam such as -1 stays -1, while the uint wparam goes
        /// through the long constructor and is zero-extended, so 0xFFFFFFFF becomes 4294967295. In
        /// a 32-bit process, a wparam above int.MaxValue makes that long constructor throw
        /// OverflowException.
        /// </summary>
        unsafe internal DeviceInputEventArgs(int gsMarker, int message, uint wparam, int lparam)
        {
            IntPtr p1;
            p1 = new IntPtr(gsMarker);
            m_gsMarker = p1;
            m_message = message;
            IntPtr p2;
            p2 = new IntPtr(wparam);
            m_wparam = p2;
            IntPtr p0;
            p0 = new IntPtr(lparam);
            m_lparam = p0; ;
        }
    }

}
