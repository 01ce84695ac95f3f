using System;
using System.Windows;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows
{
    /// <summary>
    /// The base of the host's windows that the layer wraps, such as palette sets and document
    /// windows.
    /// </summary>
    public class Window : DisposableWrapper
    {
        protected Window(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Wraps a host window the layer does not own, such as the application's main frame.
        /// </summary>
        internal Window(IntPtr unmanagedPointer)
            : base(unmanagedPointer, false)
        {
        }

        /// <summary>
        /// The native window's handle; zero when no native window is wrapped.
        /// </summary>
        public unsafe IntPtr Handle
        {
            get
            {
                CWnd* wnd = (CWnd*)UnmanagedObject.ToPointer();
                return wnd == null ? IntPtr.Zero : new IntPtr(wnd->GetSafeHwnd());
            }
        }

        /// <summary>
        /// Device pixels per device-independent unit on the window's display, for each axis: 1.0 at
        /// 96 dots per inch, 1.5 at 144.
        /// </summary>
        public static unsafe Vector GetDeviceIndependentScale(IntPtr hwnd)
        {
            HDC__* hdc = Module1.GetDC((HWND__*)hwnd.ToPointer());
            try
            {
                return new Vector(Module1.GetDeviceCaps(hdc, 88/*LOGPIXELSX*/) / 96.0, Module1.GetDeviceCaps(hdc, 90/*LOGPIXELSY*/) / 96.0);
            }
            finally
            {
                Module1.ReleaseDC((HWND__*)hwnd.ToPointer(), hdc);
            }
        }

        /// <summary>
        /// The host owns the window, so disposing the wrapper never destroys it.
        /// </summary>
        protected override void DeleteUnmanagedObject()
        {
        }
    }
}
