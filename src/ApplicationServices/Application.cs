using System;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// The application object. The host creates it once when the layer starts; creating it installs
    /// the handlers that Core.Application calls back into.
    /// </summary>
    public sealed partial class Application : EvnoTec.ZaldeLix.ApplicationServices.Core.Application
    {
        internal unsafe Application()
        {
            SetEnableWinFormHandler(new EvnoTec.ZaldeLix.ApplicationServices.Core.EnableWinFormHandler(EnableWinForm));
            SetFilterMessageWinFormsHandler(new EvnoTec.ZaldeLix.ApplicationServices.Core.FilterMessageWinFormsHandler(FilterMessageWinForms));
            SetPreProcessMessageWinFormsHandler(new EvnoTec.ZaldeLix.ApplicationServices.Core.PreProcessMessageWinFormsHandler(PreProcessMessageWinForms));
            SetOnIdleWinFormsHandler(new EvnoTec.ZaldeLix.ApplicationServices.Core.OnIdleWinFormsHandler(OnIdleWinForms));
            SetShowExceptionDialogHandler(new EvnoTec.ZaldeLix.Runtime.ShowExceptionDialogHandler(ShowExceptionDialog));
        }

        /// <summary>
        /// Enables or disables a WinForms control; true only when the call changed its state.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private static bool EnableWinForm(object sender, [MarshalAs(UnmanagedType.U1)] bool enable)
        {
            System.Windows.Forms.Control control = sender as System.Windows.Forms.Control;
            if (control == null || control.Enabled == enable)
            {
                return false;
            }
            control.Enabled = enable;
            return true;
        }

        /// <summary>
        /// The native MSG record (hwnd, message, wParam, lParam) as a WinForms message.
        /// </summary>
        private static unsafe System.Windows.Forms.Message ToMessage(tagMSG* msg)
        {
            byte* p = (byte*)msg;
            return System.Windows.Forms.Message.Create(*(IntPtr*)p, *(int*)(p + 8), *(IntPtr*)(p + 16), *(IntPtr*)(p + 24));
        }

        /// <summary>
        /// The host's message loop is not WinForms': the message filters that plug-ins added to
        /// WinForms run here; true when one of them took the message.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private static unsafe bool FilterMessageWinForms(tagMSG* msg)
        {
            System.Windows.Forms.Message message = ToMessage(msg);
            return System.Windows.Forms.Application.FilterMessage(ref message);
        }

        /// <summary>
        /// A keyboard message (WM_KEYFIRST to WM_KEYLAST) goes first to the WinForms control it is
        /// for, which may take it (dialog keys such as Tab, mnemonics, shortcuts), as WinForms' own
        /// loop does.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private static unsafe bool PreProcessMessageWinForms(tagMSG* msg)
        {
            System.Windows.Forms.Message message = ToMessage(msg);
            System.Windows.Forms.Control control = System.Windows.Forms.Control.FromChildHandle(message.HWnd);
            return message.Msg >= 0x100 && message.Msg <= 0x108 && control != null
                && control.PreProcessControlMessage(ref message) == System.Windows.Forms.PreProcessControlState.MessageProcessed;
        }

        /// <summary>
        /// The host is idle: WinForms' Idle handlers run, as WinForms' own loop would raise them.
        /// </summary>
        private static void OnIdleWinForms()
        {
            System.Windows.Forms.Application.RaiseIdle(EventArgs.Empty);
        }

        /// <summary>
        /// Reports an exception that a command or callback let escape on the host's command line.
        /// </summary>
        private static void ShowExceptionDialog(System.Exception e)
        {
            Module1.zcutPrintf("\nUnhandled exception: " + e.GetType().FullName + ": " + e.Message + "\n");
        }

        /// <summary>
        /// The same coordinates as a WPF point; no scaling.
        /// </summary>
        public static System.Windows.Point ToSystemWindowsPoint(System.Drawing.Point point)
        {
            return new System.Windows.Point(point.X, point.Y);
        }

        /// <summary>
        /// The same coordinates as a WinForms point, truncated to whole units.
        /// </summary>
        public static System.Drawing.Point ToSystemDrawingPoint(System.Windows.Point point)
        {
            return new System.Drawing.Point((int)point.X, (int)point.Y);
        }

        public static System.Windows.Size ToSystemWindowsSize(System.Drawing.Size size)
        {
            return new System.Windows.Size(size.Width, size.Height);
        }

        public static System.Drawing.Size ToSystemDrawingSize(System.Windows.Size size)
        {
            return new System.Drawing.Size((int)size.Width, (int)size.Height);
        }

        /// <summary>
        /// The application's status bar, with its panes and tray items.
        /// </summary>
        public static unsafe EvnoTec.ZaldeLix.Windows.StatusBar StatusBar
        {
            get
            {
                return EvnoTec.ZaldeLix.Windows.StatusBar.Create(Module1.zcedGetApplicationStatusBar());
            }
        }

        /// <summary>
        /// The host's options dialog offers its tab extension manager before it shows. The layer
        /// adds no tabs of its own, and no event hands the manager on to plug-ins
        /// (TabbedDialogEventArgs carries nothing), so the manager is left as it is.
        /// </summary>
        internal static unsafe void addOptionsDlgTab(CZdUiTabExtensionManager* manager)
        {
        }

        /// <summary>
        /// Adds the extension's items to the shortcut menu the CAD shows when nothing is selected.
        /// An extension already added throws.
        /// </summary>
        public static unsafe void AddDefaultContextMenuExtension(EvnoTec.ZaldeLix.Windows.ContextMenuExtension extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }
            ContextMenuExtImpl* context = extension.AddRegistration();
            if (!Module1.zcedAddDefaultContextMenu((ZcEdUIContext*)context, null, extension.Title))
            {
                extension.RemoveRegistration();
                throw new EvnoTec.ZaldeLix.Runtime.Exception(EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput);
            }
        }

        /// <summary>
        /// Takes the extension out of the default shortcut menu; one that was not added throws.
        /// </summary>
        public static unsafe void RemoveDefaultContextMenuExtension(EvnoTec.ZaldeLix.Windows.ContextMenuExtension extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }
            ContextMenuExtImpl* context = extension.GetImpObj();
            if (context == null || !Module1.zcedRemoveDefaultContextMenu((ZcEdUIContext*)context))
            {
                throw new EvnoTec.ZaldeLix.Runtime.Exception(EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput);
            }
            extension.RemoveRegistration();
        }

        /// <summary>
        /// Adds the extension's items to the shortcut menu the CAD shows when objects of the class
        /// (or of a class derived from it) are selected.
        /// </summary>
        public static unsafe void AddObjectContextMenuExtension(EvnoTec.ZaldeLix.Runtime.RXClass runtimeClass, EvnoTec.ZaldeLix.Windows.ContextMenuExtension extension)
        {
            if (runtimeClass == null)
            {
                throw new ArgumentNullException("runtimeClass");
            }
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }
            ContextMenuExtImpl* context = extension.AddRegistration();
            if (!Module1.zcedAddObjectContextMenu(runtimeClass, (ZcEdUIContext*)context, null))
            {
                extension.RemoveRegistration();
                throw new EvnoTec.ZaldeLix.Runtime.Exception(EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput);
            }
        }

        public static unsafe void RemoveObjectContextMenuExtension(EvnoTec.ZaldeLix.Runtime.RXClass runtimeClass, EvnoTec.ZaldeLix.Windows.ContextMenuExtension extension)
        {
            if (runtimeClass == null)
            {
                throw new ArgumentNullException("runtimeClass");
            }
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }
            ContextMenuExtImpl* context = extension.GetImpObj();
            if (context == null || !Module1.zcedRemoveObjectContextMenu(runtimeClass, (ZcEdUIContext*)context))
            {
                throw new EvnoTec.ZaldeLix.Runtime.Exception(EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput);
            }
            extension.RemoveRegistration();
        }
    
        private static EvnoTec.ZaldeLix.Windows.Data.DataBindings m_uiBindings;

        /// <summary>
        /// The data the ribbon and the palettes bind to; made on first use.
        /// </summary>
        public static EvnoTec.ZaldeLix.Windows.Data.DataBindings UIBindings
        {
            get
            {
                if (m_uiBindings == null)
                {
                    m_uiBindings = new EvnoTec.ZaldeLix.Windows.Data.DataBindings();
                }
                return m_uiBindings;
            }
        }
}
}
