/*
 * Keeps one lazily created instance that holds a delegate for each window notification and invokes
 * it when the host calls the internal Fire methods. Subscribers attach through custom event
 * accessors that combine handlers into private delegate fields. Each Fire method checks its field
 * for null before invoking, so a notification with no subscribers does nothing. FireWindowSized is
 * the only one that takes arguments: it converts the host's size type into a FormWindowState and
 * can raise both the main-window event and the general sized event.
 */
using System;
using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.Internal.Reactors
{
    /// <summary>
    /// Raises the host's notifications about the application's windows: the main window sized,
    /// moved or shown, the dock layout and the document frame changed, and any window sized.
    /// </summary>
    public sealed class ApplicationEventManager
    {
        /// <summary>
        /// Created on the first call to Instance and never reset, so every caller shares the same
        /// subscriber lists.
        /// </summary>
        private static ApplicationEventManager m_this;

        private ApplicationMainWindowSizedEventHandler m_mainWindowSized;
        private ApplicationMainWindowMovedEventHandler m_mainWindowMoved;
        private ApplicationMainWindowVisibleChangedEventHandler m_mainWindowVisibleChanged;
        private ApplicationDockLayoutChangedEventHandler m_dockLayoutChanged;
        private ApplicationDocumentFrameChangedEventHandler m_documentFrameChanged;
        private WindowSizedEventHandler m_windowSized;

        private ApplicationEventManager()
        {
        }

        public static ApplicationEventManager Instance()
        {
            if (null == m_this)
            {
                m_this = new ApplicationEventManager();
            }
            return m_this;
        }

        public event ApplicationMainWindowSizedEventHandler ApplicationMainWindowSized
        {
            // The += and -= operators build new combined delegates, and removing a handler that
            // was never added leaves the list unchanged.
            add { m_mainWindowSized += value; }
            remove { m_mainWindowSized -= value; }
        }

        public event ApplicationMainWindowMovedEventHandler ApplicationMainWindowMoved
        {
            add { m_mainWindowMoved += value; }
            remove { m_mainWindowMoved -= value; }
        }

        public event ApplicationMainWindowVisibleChangedEventHandler ApplicationMainWindowVisibleChanged
        {
            add { m_mainWindowVisibleChanged += value; }
            remove { m_mainWindowVisibleChanged -= value; }
        }

        public event ApplicationDockLayoutChangedEventHandler ApplicationDockLayoutChanged
        {
            add { m_dockLayoutChanged += value; }
            remove { m_dockLayoutChanged -= value; }
        }

        public event ApplicationDocumentFrameChangedEventHandler ApplicationDocumentFrameChanged
        {
            add { m_documentFrameChanged += value; }
            remove { m_documentFrameChanged -= value; }
        }

        public event WindowSizedEventHandler WindowSized
        {
            add { m_windowSized += value; }
            remove { m_windowSized -= value; }
        }

        /// <summary>
        /// A window was sized (WM_SIZE): iType is 0 restored, 1 minimized, 2 maximized, and x, y
        /// the new client width and height. Every window raises WindowSized; the main window
        /// raises ApplicationMainWindowSized too.
        /// </summary>
        internal unsafe void FireWindowSized(HWND__* hWnd, int iType, int x, int y)
        {
            // Only 1 and 2 are mapped explicitly: 2 gives Maximized, while any other value, such
            // as 0 or 3, falls through to Normal.
            FormWindowState state = iType == 1 ? FormWindowState.Minimized : (iType == 2 ? FormWindowState.Maximized : FormWindowState.Normal);
            ApplicationMainWindowStateChangedEventArgs args = new ApplicationMainWindowStateChangedEventArgs(state, x, y);
            IntPtr handle = new IntPtr(hWnd);
            // MainWindow may be null, in which case only WindowSized can fire.
            EvnoTec.ZaldeLix.Windows.Window mainWindow = EvnoTec.ZaldeLix.ApplicationServices.Core.Application.MainWindow;
            // The main-window event fires only when the sized handle equals the main window's
            // handle, and it fires before WindowSized, with both receiving the same args object.
            if (null != m_mainWindowSized && null != mainWindow && mainWindow.Handle == handle)
            {
                m_mainWindowSized(this, args);
            }
            if (null != m_windowSized)
            {
                m_windowSized(this, handle, args);
            }
        }

        internal void FireWindowMoved()
        {
            // The moved, visible, dock and frame notifications carry no data, so each one passes
            // EventArgs.Empty.
            if (null != m_mainWindowMoved)
            {
                m_mainWindowMoved(this, EventArgs.Empty);
            }
        }

        internal void FireWindowVisibleChanged()
        {
            if (null != m_mainWindowVisibleChanged)
            {
                m_mainWindowVisibleChanged(this, EventArgs.Empty);
            }
        }

        internal void FireDockLayoutChanged()
        {
            if (null != m_dockLayoutChanged)
            {
                m_dockLayoutChanged(this, EventArgs.Empty);
            }
        }

        internal void FireDocumentFrameChanged()
        {
            if (null != m_documentFrameChanged)
            {
                m_documentFrameChanged(this, EventArgs.Empty);
            }
        }
    }
}
