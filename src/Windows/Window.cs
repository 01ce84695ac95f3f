using System;
using System.Runtime.InteropServices;
using System.Windows;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows
{
    /// <summary>
    /// The base of the host's windows that the layer wraps, such as palette sets and document
    /// windows.
    /// </summary>
    [Wrapper("CWnd")]
    public class Window : DisposableWrapper
    {
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_NOACTIVATE = 0x0010;

        protected Window()
        {
        }

        protected Window(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Wraps a window of the host without taking it over; null for a null window.
        /// </summary>
        internal static unsafe Window Create(CWnd* wnd)
        {
            if (wnd == null)
            {
                return null;
            }
            return new Window(new IntPtr(wnd), false);
        }

        /// <summary>
        /// The window's handle (HWND).
        /// </summary>
        public unsafe IntPtr Handle
        {
            get
            {
                return new IntPtr(WindowExtension.GetWnd(this)->GetSafeHwnd());
            }
        }

        /// <summary>
        /// The window's small icon; setting it sets the small and the large icon.
        /// </summary>
        public virtual System.Drawing.Icon Icon
        {
            get
            {
                return GetIcon();
            }
            set
            {
                SetIcon(value);
            }
        }

        /// <summary>
        /// The top left corner of the window in screen pixels.
        /// </summary>
        public virtual System.Drawing.Point Location
        {
            get
            {
                tagRECT rect = GetRect();
                return new System.Drawing.Point(rect.left, rect.top);
            }
            set
            {
                SetPos(value.X, value.Y, 0, 0, SWP_NOSIZE);
            }
        }

        /// <summary>
        /// The size of the window in pixels.
        /// </summary>
        public virtual System.Drawing.Size Size
        {
            get
            {
                tagRECT rect = GetRect();
                return new System.Drawing.Size(rect.right - rect.left, rect.bottom - rect.top);
            }
            set
            {
                SetPos(0, 0, value.Width, value.Height, SWP_NOMOVE);
            }
        }

        /// <summary>
        /// The top left corner in device-independent units: screen pixels divided by the scale of
        /// the window's display.
        /// </summary>
        public virtual System.Windows.Point DeviceIndependentLocation
        {
            get
            {
                tagRECT rect = GetRect();
                Vector scale = GetDeviceIndependentScale(Handle);
                return new System.Windows.Point(rect.left / scale.X, rect.top / scale.Y);
            }
            set
            {
                Vector scale = GetDeviceIndependentScale(Handle);
                SetPos((int)(value.X * scale.X), (int)(value.Y * scale.Y), 0, 0, SWP_NOSIZE);
            }
        }

        /// <summary>
        /// The size in device-independent units.
        /// </summary>
        public virtual System.Windows.Size DeviceIndependentSize
        {
            get
            {
                tagRECT rect = GetRect();
                Vector scale = GetDeviceIndependentScale(Handle);
                return new System.Windows.Size((rect.right - rect.left) / scale.X, (rect.bottom - rect.top) / scale.Y);
            }
            set
            {
                Vector scale = GetDeviceIndependentScale(Handle);
                SetPos(0, 0, (int)(value.Width * scale.X), (int)(value.Height * scale.Y), SWP_NOMOVE);
            }
        }

        /// <summary>
        /// Whether the window is shown.
        /// </summary>
        public virtual unsafe bool Visible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return WindowExtension.GetWnd(this)->IsWindowVisible() != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // SW_SHOW (5) or SW_HIDE (0).
                WindowExtension.GetWnd(this)->ShowWindow(value ? 5 : 0);
            }
        }

        /// <summary>
        /// A new Icon over the window's small icon; null when it has none.
        /// </summary>
        protected unsafe System.Drawing.Icon GetIcon()
        {
            HICON__* hIcon = WindowExtension.GetWnd(this)->GetIcon(0);
            if (hIcon == null)
            {
                return null;
            }
            return System.Drawing.Icon.FromHandle(new IntPtr(hIcon));
        }

        /// <summary>
        /// The same icon becomes the small and the large icon; null removes both.
        /// </summary>
        protected unsafe void SetIcon(System.Drawing.Icon value)
        {
            HICON__* hIcon = value == null ? null : (HICON__*)value.Handle.ToPointer();
            CWnd* wnd = WindowExtension.GetWnd(this);
            wnd->SetIcon(hIcon, 1);
            wnd->SetIcon(hIcon, 0);
        }

        private unsafe tagRECT GetRect()
        {
            tagRECT rect;
            WindowExtension.GetWnd(this)->GetWindowRect(&rect);
            return rect;
        }

        private unsafe void SetPos(int x, int y, int cx, int cy, uint flags)
        {
            Interop.CheckBoolean(WindowExtension.GetWnd(this)->SetWindowPos(null, x, y, cx, cy, flags | SWP_NOZORDER | SWP_NOACTIVATE));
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
