/*
 * Passes the native window handle of a floating frame to handlers of its destroyed event; the
 * handle is set once at construction and can only be read afterwards.
 */
using System;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public class FloatingFrameDestoryedEventArgs : EventArgs
    {

        IntPtr m_hWnd;
        /// <summary>
        /// 浮动窗口消息
        /// </summary>
        public IntPtr HWnd {get{return m_hWnd;}}

        internal FloatingFrameDestoryedEventArgs(IntPtr hWnd)
        {
            m_hWnd = hWnd;
        }


    }
}
