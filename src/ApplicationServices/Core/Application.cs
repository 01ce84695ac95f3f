/*
 * Static application layer that connects a native host to WinForms, WPF and managed subscribers.
 * The host drives it through OnIdle, OnModal, OnPreTranslateMessage and the
 * OnWinformsLoaded/OnWpfLoaded notifications. Each of these forwards first to optional WinForms
 * callbacks installed through the protected Set...Handler methods, then to WPF's
 * ComponentDispatcher, then to the managed events. Subscribing to most public events lazily
 * creates a native reactor and sets a flag on it, and removing the last subscriber clears that
 * flag. WPF windows shown through ShowModalWindow or ShowModelessWindow get an icon fallback and
 * optional saved bounds. Modeless ones are tracked by weak reference so OnModal can disable them
 * during a modal operation and re-enable them afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Automation.Peers;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Markup;

using System.Windows.Threading;
using Microsoft.Win32;
namespace EvnoTec.ZaldeLix.ApplicationServices.Core
{
   public abstract partial class Application
   {
      protected Application()
      {
      }
      protected static void AddModelessWindow(System.WeakReference form)
      {
         // Pruning before each add keeps the list from growing with entries whose windows have
         // already been collected.
         RemoveDeadWindows();
         m_modelessWindows.Add(form);
      }
      protected static void SetCreateContextMenuHandler(CreateContextMenuHandler handler)
      {
         // May be null; CreateContextMenu then returns null instead of calling it.
         m_pCreateContextMenu = handler;
      }
      protected static void SetEnableWinFormHandler(EnableWinFormHandler handler)
      {
         // Called by HandleModelessWindows with false to disable and true to re-enable a tracked
         // window. A true return on disabling is what records the window in m_disabledWindows.
         m_pEnableWinForm = handler;
      }
      protected static void SetFilterMessageWinFormsHandler(FilterMessageWinFormsHandler handler)
      {
         m_pFilterMessageWinForms = handler;
      }
      protected static void SetOnIdleWinFormsHandler(OnIdleWinFormsHandler handler)
      {
         m_pOnIdleWinForms = handler;
      }
      protected static void SetOnWinFormsLoadedHandler(OnWinFormsLoadedHandler handler)
      {
         m_pOnWinFormsLoaded = handler;
         // A handler registered after WinForms was already reported as loaded is invoked at once,
         // so late registration does not miss the notification.
         if (m_winformsLoaded)
         {
             if (m_pOnWinFormsLoaded != null)
             {
                 m_pOnWinFormsLoaded();
             }
         }
      }
      protected static void SetPreProcessMessageWinFormsHandler(PreProcessMessageWinFormsHandler handler)
      {
         m_pPreProcessMessageWinForms = handler;
      }
      protected static void SetOnWpfLoadedHandler(OnWpfLoadedHandler handler)
      {
         m_pOnWpfLoaded = handler;
         // Same late-registration rule as the WinForms handler: if WPF is already flagged as
         // loaded, the new handler runs immediately.
         if (m_wpfLoaded)
         {
             if (m_pOnWpfLoaded != null)
             {
                 m_pOnWpfLoaded();
             }
         }
      }
      protected static void SetShowExceptionDialogHandler(EvnoTec.ZaldeLix.Runtime.ShowExceptionDialogHandler handler)
      {
         // The handler is stored by the runtime's exception filter, not in this class, so it also
         // affects the dialogs raised from OnIdle, OnModal and OnPreTranslateMessage.
         EvnoTec.ZaldeLix.Runtime.UnhandledExceptionFilter.SetShowExceptionDialogHandler(handler);
      }
      protected internal static POINT ConvertToPixelCoords(System.Windows.Point pt)
      {
         System.Windows.Vector vector = EvnoTec.ZaldeLix.Windows.Window.GetDeviceIndependentScale(System.IntPtr.Zero);
         // Scales device-independent units to pixels and truncates toward zero through the int
         // casts. With a scale of 1.5, the point (10.3, 20) gives 15.45 and 30, which become (15,
         // 30).
         return new POINT((int)(vector.X * pt.X), (int)(vector.Y * pt.Y));
      }
      protected internal static System.Windows.Point ConvertToDeviceIndependentCoords(POINT pt)
      {
         System.Windows.Vector vector = EvnoTec.ZaldeLix.Windows.Window.GetDeviceIndependentScale(System.IntPtr.Zero);
         // Inverse of ConvertToPixelCoords by division, so with a scale of 1.5 the pixel point
         // (15, 30) maps back to (10, 20). Any fraction dropped by the earlier truncation is not
         // recovered.
         double num = ((double)pt.m_y) / vector.Y;
         return new System.Windows.Point(((double)pt.m_x) / vector.X, num);
      }
      internal static void CalculateWinformsOrWpfLoaded(ref bool winformsLoaded, ref bool wpfLoaded)
      {
         // Starts from the cached flags so a side already reported as loaded skips the assembly
         // check. The results go only to the ref parameters; the cached fields are left unchanged.
         winformsLoaded = m_winformsLoaded;
         wpfLoaded = m_wpfLoaded;
         if (!winformsLoaded || !wpfLoaded)
         {
            System.Reflection.Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
            if (assemblies != null)
            {
               // Scans every loaded assembly by simple name. The else-if lets one assembly set at
               // most one flag, which is enough because the two names differ.
               for (int nCount = 0; nCount < assemblies.Length; ++nCount)
               {
                  System.Reflection.Assembly assembly = assemblies[nCount];
                  if (assembly != null)
                  {
                     if (!winformsLoaded && IsWinformsAssembly(assembly))
                        winformsLoaded = true;
                     else if (!wpfLoaded && IsWpfAssembly(assembly))
                        wpfLoaded = true;
                  }
               }
            }
         }
      }
      internal static unsafe ZcEdUIContext* CreateContextMenu(System.Type type)
      {
         // Returns a native UI context pointer only when a creator callback has been installed,
         // and null otherwise.
         if (m_pCreateContextMenu != null)
            return m_pCreateContextMenu(type);
         return null;
      }
      [return: MarshalAs(UnmanagedType.U1)]
      internal static bool IsWinformsAssembly(System.Reflection.Assembly a)
      {
         System.Globalization.CultureInfo invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
         string b = "System.Windows.Forms";
         // Parsing FullName into an AssemblyName isolates the simple name, so the match ignores
         // version, culture and public key token.
         System.Reflection.AssemblyName name = new System.Reflection.AssemblyName(a.FullName);
         // The comparison is case-insensitive and uses the invariant culture, so casing
         // differences or the current locale cannot make the match fail.
         return (0 == System.String.Compare(name.Name, b, true, invariantCulture)? true : false);
      }
      [return: MarshalAs(UnmanagedType.U1)]
      internal static bool IsWpfAssembly(System.Reflection.Assembly a)
      {
         System.Globalization.CultureInfo invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
         // WindowsBase is the WPF core assembly that is checked here as the sign that WPF is
         // present.
         string b = "WindowsBase";
         System.Reflection.AssemblyName name = new System.Reflection.AssemblyName(a.FullName);
         return (0 == System.String.Compare(name.Name, b, true, invariantCulture)? true : false);
      }
      internal static void OnIdle()
      {
         System.Exception exception = null;
         try
         {
            // Idle is forwarded in a fixed order: the WinForms callback, then WPF's
            // ComponentDispatcher, then the managed Idle event.
            if (m_winformsLoaded)
            {
               if (m_pOnIdleWinForms != null)
               {
                  m_pOnIdleWinForms();
               }
            }
            if (m_wpfLoaded)
               OnIdleWPF();
            raise_Idle(null, new System.EventArgs());
         }
         catch (System.Exception e)
         {
            // An exception from any step skips the remaining steps. It is handed to the runtime
            // filter and not rethrown, so it never reaches the native caller.
            exception = e;
            EvnoTec.ZaldeLix.Runtime.UnhandledExceptionFilter.CerOrShowExceptionDialog(exception);
         }
      }
      internal static void OnModal([MarshalAs(UnmanagedType.U1)] bool enterModal)
      {
         System.Exception exception = null;
         try
         {
            // Dead entries are pruned first so HandleModelessWindows only visits windows that
            // still exist.
            RemoveDeadWindows();
            HandleModelessWindows(enterModal);

            // EnterModal is raised after the windows are disabled. LeaveModal is raised after they
            // are re-enabled, and only then is the disabled list emptied.
            if (enterModal)
               raise_EnterModal(null, new System.EventArgs());
            else
            {
               raise_LeaveModal(null, new System.EventArgs());
               // Clearing here, not inside HandleModelessWindows, keeps the list intact while
               // LeaveModal subscribers run.
               m_disabledWindows.Clear();
            }
         }
         catch (System.Exception e)
         {
            exception = e;
            EvnoTec.ZaldeLix.Runtime.UnhandledExceptionFilter.CerOrShowExceptionDialog(exception);
         }
      }
      [return: MarshalAs(UnmanagedType.U1)]
      internal static unsafe bool OnPreTranslateMessage(tagMSG* msg)
      {
         // The stages run in order until one reports the message handled: the WinForms filter, the
         // managed PreTranslateMessage subscribers, WPF thread filters, then WinForms
         // preprocessing. Returning true tells the native loop the message was consumed.
         bool returnValue = false;
         System.Exception exception = null;
         try
         {
            if (m_winformsLoaded)
            {
               if (m_pFilterMessageWinForms != null)
               {
                  returnValue = m_pFilterMessageWinForms(msg);
                  if (returnValue)
                     return returnValue;
               }
            }

            returnValue = FirePreTranslateMessage(msg);
            if (!returnValue)
            {
               if (m_wpfLoaded)
               {
                  returnValue = FilterAndPreProcessMessageWPF(msg);
                  if (returnValue)
                     return returnValue;
               }

               if (m_winformsLoaded)
               {
                  if (m_pPreProcessMessageWinForms != null)
                  {
                     // This is the last stage, so its result is returned as is, whether true or
                     // false.
                     returnValue = m_pPreProcessMessageWinForms(msg);
                  }
               }
            }
         }
         catch (System.Exception e)
         {
            exception = e;
            EvnoTec.ZaldeLix.Runtime.UnhandledExceptionFilter.CerOrShowExceptionDialog(exception);
            // A failure in any stage reports the message as unhandled, so the native loop still
            // processes it normally.
            returnValue = false;
         }

         return returnValue;
      }
      internal static void OnWinformsLoaded()
      {
         if (m_pOnWinFormsLoaded != null)
         {
            // The handler runs before the flag is set. If it throws, WinformsLoaded stays false
            // and the idle, message and modal paths keep skipping WinForms.
            m_pOnWinFormsLoaded();
         }
         m_winformsLoaded = true;
      }
      internal static void OnWpfLoaded()
      {
         if (m_pOnWpfLoaded != null)
         {
            m_pOnWpfLoaded();
         }
         // As with WinForms, the flag is set only after the handler returns without throwing.
         m_wpfLoaded = true;
      }
      static unsafe Application()
      {
          // Both lists must exist before any window is shown or any modal notification arrives,
          // because AddModelessWindow and OnModal use them without null checks.
          m_modelessWindows = new List<WeakReference>();
          m_disabledWindows = new List<WeakReference>();

         m_appReactor = null;
         m_extractorReactor = null;
         m_winformsLoaded = false;
         m_wpfLoaded = false;
         m_syncScope = null;
      }
      internal static bool WpfLoaded
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get { return m_wpfLoaded; }
      }
      internal static bool WinformsLoaded
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get { return m_winformsLoaded; }
      }

      public static UnmanagedResources UnmanagedResources
      {
         get
         {
             // Created on first access and reused afterwards.
             if (m_unmanagedResources == null)
             {
                 m_unmanagedResources = new UnmanagedResources();
             }
             return m_unmanagedResources;
         }
      }
      public static unsafe LongTransactionManager LongTransactionManager
      {
         get
         {
            if (null == m_longTransactionMan)
            {
                // Wraps the pointer obtained from the host on first access; later calls return the
                // same wrapper.
                m_longTransactionMan = new LongTransactionManager(Module1.zcapLongTransactionManagerPtr());
            }
            return m_longTransactionMan;
         }
      }

      public static RecentDocumentCollection RecentDocuments
      {
         get
         {
            // No state is cached here; the collection's own Instance is returned on each call.
            return RecentDocumentCollection.Instance;
         }
      }

      public static EvnoTec.ZaldeLix.Publishing.Publisher Publisher
      {
         get
         {
             if (m_Publisher == null)
             {
                 m_Publisher = new EvnoTec.ZaldeLix.Publishing.Publisher();
             }
             return m_Publisher;
         }
      }
      public static UserConfigurationManager UserConfigurationManager
      {
         get
         {
             if (m_userConfigMan == null)
             {
                 // Built through the factory on first use. OnWpfFormLoad_Persistence and
                 // OnWpfFormClosed_Persistence reach it through this property, so showing a
                 // persisting WPF window creates it.
                 m_userConfigMan = EvnoTec.ZaldeLix.ApplicationServices.UserConfigurationManager.Create();
             }
             return m_userConfigMan;
         }
      }
      public static System.Version Version
      {
         get
         {
            // This is the version of the assembly containing this code, not of the host
            // executable.
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
         }
      }
      public static bool IsInBackgroundMode
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            // Queried from the host on every read, never cached.
            return Module1.zcedIsInBackgroundMode();
         }
      }
      public static bool IsQuiescent
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            // Also read from the host on each access; it applies to the current document.
            return Module1.zcedCurDocRTQuiescent();
         }
      }
      /// <summary>
      /// The application's main frame window, wrapped on first access; null when the host has no
      /// main frame.
      /// </summary>
      public static unsafe EvnoTec.ZaldeLix.Windows.Window MainWindow
      {
         get
         {
             if (m_mainWindow == null)
             {
                 // The wrapper is cached once created. A null result from Create leaves the field
                 // null, so the next access tries again.
                 m_mainWindow = EvnoTec.ZaldeLix.Windows.Window.Create(Module1.zcedGetZcadFrame());
             }
             return m_mainWindow;
         }
      }
      public static DocumentCollection DocumentManager
      {
         get
         {
             if (m_docman == null)
             {
                 m_docman = new DocumentCollection();
             }
             return m_docman;
         }
      }

   
      public static void Quit()
      {
         // Posts WM_QUIT with exit code 0 to the calling thread's queue, so it ends the message
         // loop of whichever thread calls it.
         Module1.PostThreadMessageW(Module1.GetCurrentThreadId(), 18/*WM_QUIT*/, new System.UIntPtr(0), new System.IntPtr(0));
      }


      // ------------------------------------------------------------------//
      // ------------------------ Managed Events --------------------------//
      // ------------------------------------------------------------------//

      public static event BeginCloseAllEventHandler BeginCloseAll
      {
         add
         {
            // The first subscriber sets this event's flag on the application reactor. Removing the
            // last subscriber clears it again, so the host delivers the event only while someone
            // listens.
            if (m_pBeginCloseAllEvent == null)
            {
               reactorAddRef(64);
            }
            m_pBeginCloseAllEvent += value;
         }
         remove
         {
            m_pBeginCloseAllEvent -= value;
            if (m_pBeginCloseAllEvent == null)
            {
               reactorRelease(64);
            }
         }
      }
      public static void raise_BeginCloseAll(object sender, BeginCloseAllEventArgs args)
      {
         if (m_pBeginCloseAllEvent != null)
         {
            // Subscribers always receive null as the sender, whatever sender the caller passed.
            m_pBeginCloseAllEvent(null, args);
         }
      }

      public static event BeginDoubleClickEventHandler BeginDoubleClick
      {
         add
         {
            if (m_pBeginDoubleClickEvent == null)
            {
               reactorAddRef(32);
            }
            m_pBeginDoubleClickEvent += value;
         }
         remove
         {
            m_pBeginDoubleClickEvent -= value;
            if (m_pBeginDoubleClickEvent == null)
            {
               reactorRelease(32);
            }
         }
      }
      public static void raise_BeginDoubleClick(object sender, BeginDoubleClickEventArgs args)
      {
         if (m_pBeginDoubleClickEvent != null)
         {
            m_pBeginDoubleClickEvent(null, args);
         }
      }

      public static event BeginExtractionEventHandler BeginExtraction
      {
         add
         {
            if (m_pBeginExtractionEvent == null)
            {
               // Extraction events use a separate reactor with its own flag values, so flag 1 here
               // and flag 1 on the application reactor do not clash.
               extractorReactorAddRef(1);
            }
            m_pBeginExtractionEvent += value;
         }
         remove
         {
            m_pBeginExtractionEvent -= value;
            if (m_pBeginExtractionEvent == null)
            {
               extractorReactorRelease(1);
            }
         }
      }
      public static void raise_BeginExtraction(object sender, BeginExtractionEventArgs args)
      {
         if (m_pBeginExtractionEvent != null)
         {
            m_pBeginExtractionEvent(null, args);
         }
      }

      public static event BeginQuitEventHandler BeginQuit
      {
         add
         {
            if (m_pBeginQuitEvent == null)
            {
               reactorAddRef(4);
            }
            m_pBeginQuitEvent += value;
         }
         remove
         {
            m_pBeginQuitEvent -= value;
            if (m_pBeginQuitEvent == null)
            {
               reactorRelease(4);
            }
         }
      }
      public static void raise_BeginQuit(object sender, BeginQuitEventArgs args)
      {
         if (m_pBeginQuitEvent != null)
         {
            m_pBeginQuitEvent(null, args);
         }
      }


      public static event EndExtractionEventHandler EndExtraction
      {
         add
         {
            if (m_pEndExtractionEvent == null)
            {
               extractorReactorAddRef(2);
            }
            m_pEndExtractionEvent += value;
         }
         remove
         {
            m_pEndExtractionEvent -= value;
            if (m_pEndExtractionEvent == null)
            {
               extractorReactorRelease(2);
            }
         }
      }
      public static void raise_EndExtraction(object sender, EndExtractionEventArgs args)
      {
         if (m_pEndExtractionEvent != null)
         {
             m_pEndExtractionEvent(null, args);
         }
      }

      public static event System.EventHandler Idle
      {
         // Idle has no reactor because OnIdle raises it directly from the host's idle callback.
         add { m_Idle = (System.EventHandler)Delegate.Combine(m_Idle, value); }
         remove { m_Idle = (System.EventHandler)Delegate.Remove(m_Idle, value); }
      }
      public static void raise_Idle(object sender, System.EventArgs args)
      {
         if (m_Idle != null)
         {
             // Unlike the reactor-backed events, the sender is forwarded unchanged; OnIdle passes
             // null.
             m_Idle(sender, args);
         }
      }

      public static event System.EventHandler EnterModal
      {
         // Raised by OnModal after the modeless windows have been disabled.
         add { m_EnterModal = (System.EventHandler)Delegate.Combine(m_EnterModal, value); }
         remove { m_EnterModal = (System.EventHandler)Delegate.Remove(m_EnterModal, value); }
      }
      public static void raise_EnterModal(object sender, System.EventArgs args)
      {
         if (m_EnterModal != null)
         {
             m_EnterModal(sender, args);
         }
      }

      public static event System.EventHandler LeaveModal
      {
         // Raised by OnModal after the modeless windows have been re-enabled and before the
         // disabled list is cleared.
         add { m_LeaveModal = (System.EventHandler)Delegate.Combine(m_LeaveModal, value); }
         remove { m_LeaveModal = (System.EventHandler)Delegate.Remove(m_LeaveModal, value); }
      }
      public static void raise_LeaveModal(object sender, System.EventArgs args)
      {
         if (m_LeaveModal != null)
         {
             m_LeaveModal(sender, args);
         }
      }

      public static event PreTranslateMessageEventHandler PreTranslateMessage
      {
         // No reactor flag is set because OnPreTranslateMessage already receives every message;
         // FirePreTranslateMessage checks for subscribers before building the event arguments.
         add { m_pPreTranslateMessageEvent += value; }
         remove { m_pPreTranslateMessageEvent -= value; }
      }

      public static event System.EventHandler QuitAborted
      {
         add
         {
            if (m_pQuitAbortedEvent == null)
            {
               reactorAddRef(16);
            }
            m_pQuitAbortedEvent += value;
         }
         remove
         {
            m_pQuitAbortedEvent -= value;
            if (m_pQuitAbortedEvent == null)
            {
               reactorRelease(16);
            }
         }
      }
      public static void raise_QuitAborted(object sender, System.EventArgs args)
      {
         if (m_pQuitAbortedEvent != null)
         {
             m_pQuitAbortedEvent(null, args);
         }
      }

      public static event System.EventHandler QuitWillStart
      {
         add
         {
            if (m_pQuitWillStartEvent == null)
            {
               reactorAddRef(8);
            }
            m_pQuitWillStartEvent += value;
         }
         remove
         {
            m_pQuitWillStartEvent -= value;
            if (m_pQuitWillStartEvent == null)
            {
               reactorRelease(8);
            }
         }
      }
      public static void raise_QuitWillStart(object sender, System.EventArgs args)
      {
         if (m_pQuitWillStartEvent != null)
         {
             m_pQuitWillStartEvent(null, args);
         }
      }

      public static event SystemVariableChangedEventHandler SystemVariableChanged
      {
         add
         {
            if (m_pSystemVariableChangedEvent == null)
            {
               // SystemVariableChanged and SystemVariableChanging use distinct flags, so each can
               // be enabled on the reactor without the other.
               reactorAddRef(1);
            }
            m_pSystemVariableChangedEvent += value;
         }
         remove
         {
            m_pSystemVariableChangedEvent -= value;
            if (m_pSystemVariableChangedEvent == null)
            {
               reactorRelease(1);
            }
         }
      }
      public static void raise_SystemVariableChanged(object sender, SystemVariableChangedEventArgs args)
      {
         if (m_pSystemVariableChangedEvent != null)
         {
            m_pSystemVariableChangedEvent(null, args);
         }
      }

      public static event SystemVariableChangingEventHandler SystemVariableChanging
      {
         add
         {
            if (m_pSystemVariableChangingEvent == null)
            {
               reactorAddRef(2);
            }
            m_pSystemVariableChangingEvent += value;
         }
         remove
         {
            m_pSystemVariableChangingEvent -= value;
            if (m_pSystemVariableChangingEvent == null)
            {
               reactorRelease(2);
            }
         }
      }
      public static void raise_SystemVariableChanging(object sender, SystemVariableChangingEventArgs args)
      {
         if (m_pSystemVariableChangingEvent != null)
         {
             m_pSystemVariableChangingEvent(null, args);
         }
      }

      public static System.Nullable<bool> ShowModalWindow(System.Windows.Window owner, System.Windows.Window formToShow, [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
      {
         System.IntPtr hWndParent = System.IntPtr.Zero;
         if (owner != null)
         {
            // The owner's handle is zero if its native window has not been created yet, in which
            // case no owner is assigned.
            hWndParent = new System.Windows.Interop.WindowInteropHelper(owner).Handle;
         }
         return ShowModalWindow(hWndParent, formToShow, persistSizeAndPosition);
      }
      public static System.Nullable<bool> ShowModalWindow(System.Windows.Window owner, System.Windows.Window formToShow)
      {
         System.IntPtr hWndParent = System.IntPtr.Zero;
         if (owner != null)
         {
            hWndParent = new System.Windows.Interop.WindowInteropHelper(owner).Handle;
         }
         // Omitting persistSizeAndPosition defaults it to true, as in every shorter
         // ShowModalWindow and ShowModelessWindow overload.
         return ShowModalWindow(hWndParent, formToShow, true);
      }
      public static System.Nullable<bool> ShowModalWindow(System.IntPtr owner, System.Windows.Window formToShow)
      {
         return ShowModalWindow(owner, formToShow, true);
      }

      public static System.Nullable<bool> ShowModalWindow(System.Windows.Window formToShow)
      {
         // With no owner, PrepareWpfWindow leaves the window's owner unset.
         return ShowModalWindow(System.IntPtr.Zero, formToShow, true);
      }

      public static void ShowModelessWindow(System.Windows.Window owner, System.Windows.Window formToShow, [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
      {
         System.IntPtr hWndParent = System.IntPtr.Zero;
         if (owner != null)
         {
            hWndParent = new System.Windows.Interop.WindowInteropHelper(owner).Handle;
         }
         ShowModelessWindow(hWndParent, formToShow, persistSizeAndPosition);
      }
      public static void ShowModelessWindow(System.Windows.Window owner, System.Windows.Window formToShow)
      {
         System.IntPtr hWndParent = System.IntPtr.Zero;
         if (owner != null)
         {
            hWndParent = new System.Windows.Interop.WindowInteropHelper(owner).Handle;
         }
         ShowModelessWindow(hWndParent, formToShow, true);
      }
      public static void ShowModelessWindow(System.IntPtr owner, System.Windows.Window formToShow)
      {
         ShowModelessWindow(owner, formToShow, true);
      }

      public static void ShowModelessWindow(System.Windows.Window formToShow)
      {
         ShowModelessWindow(System.IntPtr.Zero, formToShow, true);
      }

      /// <summary>
      /// Reads a system variable of the host; an unknown name throws with InvalidInput.
      /// </summary>
      public static object GetSystemVariable(string name)
      {
         object value;
         // Interop.Check converts a failing host status into an exception, so value is returned
         // only on success.
         EvnoTec.ZaldeLix.Runtime.Interop.Check(Module1.zcedGetVar(name, out value));
         return value;
      }

      /// <summary>
      /// Sets a system variable of the host, which converts the value to the variable's type and
      /// raises SystemVariableChanging and SystemVariableChanged around the change.
      /// </summary>
      public static void SetSystemVariable(string name, object value)
      {
         // Interop.Check turns a failing status into an exception, so a failed set throws instead
         // of failing quietly.
         EvnoTec.ZaldeLix.Runtime.Interop.Check(Module1.zcedSetVar(name, value));
      }

      public static void UpdateScreen()
      {
         Module1.zcedUpdateDisplay();
      }

      [return: MarshalAs(UnmanagedType.U1)]
      private static unsafe bool FirePreTranslateMessage(tagMSG* msg)
      {
         int returnValue;
         // The worker is called only when subscribers exist, so no Message or event arguments are
         // built otherwise.
         if ((m_pPreTranslateMessageEvent != null) && FirePreTranslateMessageWorker(msg))
            returnValue = 1;
         else returnValue = 0;
         return (byte)returnValue != 0;
      }
      private static unsafe void HandleModelessWindows([MarshalAs(UnmanagedType.U1)] bool enterModal)
      {
         if (enterModal)
         {
            System.Collections.Generic.List<WeakReference>.Enumerator enum2 = m_modelessWindows.GetEnumerator();
            // The first enumerator is only an emptiness check; an empty list skips the loop.
            // PushModal still runs in that case.
            if(enum2.MoveNext())
            {
                System.Collections.Generic.List<WeakReference>.Enumerator enum3 = m_modelessWindows.GetEnumerator();
                if(enum3.MoveNext())
                {
                    do
                    {
                        System.WeakReference weakRef = enum3.Current;
                        if (weakRef != null)
                        {
                            if (weakRef.IsAlive)
                            {
                                // A WinForms window is recorded for re-enabling only when the
                                // callback returns true, which is how the callback reports that it
                                // disabled the window.
                                if (m_winformsLoaded && m_pEnableWinForm != null)
                                {
                                        if (m_pEnableWinForm(weakRef.Target, false))
                                            m_disabledWindows.Add(weakRef);
                                }

                                // WPF windows are disabled in a separate method that records them
                                // itself, so the recording rule matches the WinForms branch.
                                if (m_wpfLoaded)
                                    DisableModelessWindowWPF(weakRef);
                            }
                        }
                    }while(enum3.MoveNext());
                }

            }
            // PushModal comes after the windows are disabled and PopModal before they are
            // re-enabled, so WPF's modal state brackets the whole period.
            if (m_wpfLoaded)
               System.Windows.Interop.ComponentDispatcher.PushModal();
         }
         else
         {
            if (m_wpfLoaded)
               System.Windows.Interop.ComponentDispatcher.PopModal();

            // Only windows recorded when the modal operation started are re-enabled, so a window
            // that was already disabled stays disabled.
            System.Collections.Generic.List<WeakReference>.Enumerator enum4 = m_disabledWindows.GetEnumerator();
            if(enum4.MoveNext())
            {
                do
                {
                    System.WeakReference weakRef = enum4.Current;
                    if (weakRef != null)
                    {
                        if (weakRef.IsAlive)
                        {
                            if (m_winformsLoaded && m_pEnableWinForm != null)
                            {
                                    m_pEnableWinForm(weakRef.Target, true);
                            }
                            if (m_wpfLoaded)
                                EnableModelessWindowWPF(weakRef);
                        }
                    }
                }while(enum4.MoveNext());
            }

         }
      }
      /// <summary>
      /// The WPF half of HandleModelessWindows, apart so that the WinForms half runs where WPF's
      /// presentation framework is missing.
      /// </summary>
      private static unsafe void DisableModelessWindowWPF(System.WeakReference weakRef)
      {
         // Targets that are not WPF windows, or were collected, give null and are skipped.
         System.Windows.Window wpfForm = weakRef.Target as System.Windows.Window;
         if (wpfForm != null)
         {
            System.IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(wpfForm).Handle;
            HWND__* wpfHWnd = (HWND__*)hWnd.ToPointer();
            // Disables and records only windows that are currently enabled. A window that was
            // already disabled is therefore not enabled again on LeaveModal.
            if (Module1.IsWindowEnabled(wpfHWnd) != 0)
            {
               Module1.EnableWindow(wpfHWnd, 0);
               m_disabledWindows.Add(weakRef);
            }
         }
      }
      private static unsafe void EnableModelessWindowWPF(System.WeakReference weakRef)
      {
         System.Windows.Window wpfForm = weakRef.Target as System.Windows.Window;
         if (wpfForm != null)
         {
            System.IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(wpfForm).Handle;
            // Re-enables without checking the window's current state; the leave loop has already
            // confirmed the reference is alive.
            Module1.EnableWindow((HWND__*)hWnd.ToPointer(), 1);
         }
      }
      private static void OnIdleWPF()
      {
         // Lets WPF run its idle work, since the host's loop runs instead of a WPF Dispatcher
         // loop.
         System.Windows.Interop.ComponentDispatcher.RaiseIdle();
      }
      private static void OnWpfFormClosed_Persistence(object sender, System.EventArgs e)
      {
         System.Windows.Window wpfForm = sender as System.Windows.Window;
         if (wpfForm != null)
         {
            EvnoTec.ZaldeLix.ApplicationServices.IConfigurationSection config = 
                UserConfigurationManager.OpenDialogSection(wpfForm);
            try
            {
               // Saves the window's current position and size, which OnWpfFormLoad_Persistence
               // reads back under the same Bounds key.
               System.Windows.Rect windowRect = new System.Windows.Rect(wpfForm.Left, wpfForm.Top, wpfForm.Width, wpfForm.Height);
               config.WriteProperty("Bounds", windowRect);
            }
            finally
            {
               // The section is closed even when the write throws.
               config.Close();
            }
         }
      }
      private static unsafe void OnWpfFormLoad_IconWorkaround(object sender, System.EventArgs e)
      {
         System.Windows.Window wpfForm = sender as System.Windows.Window;
         // Only windows without their own icon get the host's application icon.
         if (null != wpfForm && null == wpfForm.Icon)
         {
            HICON__* hIconBack = Module1.ZcUiGetApplicationIcon(0, false);
            if (hIconBack != null)
            {
               System.IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(wpfForm).Handle;
               // WM_SETICON with wParam 0 sets the small icon, the one shown in the title bar.
               Module1.SendMessageW((HWND__*)hWnd.ToPointer(), 128/*WM_SETICON*/, new System.UIntPtr(0), hIconBack);
            }
         }
      }
      private static void OnWpfFormLoad_Persistence(object sender, System.EventArgs e)
      {
         System.Windows.Window wpfForm = sender as System.Windows.Window;
         if (wpfForm != null)
         {
            EvnoTec.ZaldeLix.ApplicationServices.IConfigurationSection config = 
                UserConfigurationManager.OpenDialogSection(wpfForm);
            try
            {
               // RestoreBounds is the default, so a window with no saved bounds keeps its own
               // placement.
               System.Windows.Rect rect = wpfForm.RestoreBounds;
               // A saved value that is not a Rect makes the cast throw; the finally block still
               // closes the section.
               rect = (System.Windows.Rect)config.ReadProperty("Bounds", rect);

               // Saved size is applied only to resizable windows, so fixed-size dialogs keep their
               // designed size but still take the saved position.
               if ((wpfForm.ResizeMode == System.Windows.ResizeMode.CanResize) || (wpfForm.ResizeMode == System.Windows.ResizeMode.CanResizeWithGrip))
               {
                  wpfForm.Width = rect.Width;
                  wpfForm.Height = rect.Height;
               }

               wpfForm.Left = rect.Left;
               wpfForm.Top = rect.Top;

               // Left and top are first raised to the virtual screen origin; the right and bottom
               // edges are checked afterwards.
               if (wpfForm.Left < System.Windows.SystemParameters.VirtualScreenLeft)
                  wpfForm.Left = System.Windows.SystemParameters.VirtualScreenLeft;

               if (wpfForm.Top < System.Windows.SystemParameters.VirtualScreenTop)
                  wpfForm.Top = System.Windows.SystemParameters.VirtualScreenTop;

               double xSize = wpfForm.Width + wpfForm.Left;
               // Example: VirtualScreenWidth 1920, Width 400 and Left 1700 give 2100, which
               // exceeds 1920, so Left becomes 1920 - 401 = 1519.
               if (xSize > System.Windows.SystemParameters.VirtualScreenWidth)
                  wpfForm.Left = System.Windows.SystemParameters.VirtualScreenWidth - (wpfForm.Width + 1);

               double ySize = wpfForm.Height + wpfForm.Top;
               if (ySize > System.Windows.SystemParameters.VirtualScreenHeight)
                  wpfForm.Top = System.Windows.SystemParameters.VirtualScreenHeight - (wpfForm.Height + 1);
            }
            finally
            {
               config.Close();
            }
         }
      }
      private static void RemoveDeadWindows()
      {
         int idx;
         // Walking backwards lets RemoveAt run without shifting entries that have not been visited
         // yet.
         for (idx = m_modelessWindows.Count - 1; idx >= 0; --idx)
         {
            if (null == m_modelessWindows[idx] || !m_modelessWindows[idx].IsAlive)
               m_modelessWindows.RemoveAt(idx);
         }
      }


      /// <summary>
      /// The application reactor is built on the first subscription and then shared; each event
      /// owns one bit of it, so the host notifies only the events that have handlers.
      /// </summary>
      private static unsafe void reactorAddRef(int flag)
      {
         if (null == m_appReactor)
         {
            CApplicationReactorImpl* pReactorImpl = (CApplicationReactorImpl*)NativeMethods.@new((ulong)sizeof(CApplicationReactorImpl));
            m_appReactor = pReactorImpl->Initialize();
         }
         // The reactor is never freed here. Releasing only clears a flag, so the same native
         // object serves later subscriptions.
         m_appReactor->addFlag(flag);
      }
      private static unsafe void reactorRelease(int flag)
      {
         if (null != m_appReactor)
         {
            m_appReactor->removeFlag(flag);
         }
      }
      private static unsafe void extractorReactorAddRef(int flag)
      {
         if (null == m_extractorReactor)
         {
            // Built on the first extraction subscription and then kept, like the application
            // reactor.
            ExtractorReactorImpl* pReactorImpl = (ExtractorReactorImpl*)NativeMethods.@new((ulong)sizeof(ExtractorReactorImpl));
            m_extractorReactor = pReactorImpl->Initialize();
         }
         m_extractorReactor->addFlag(flag);
      }
      private static unsafe void extractorReactorRelease(int flag)
      {
         if (null != m_extractorReactor)
         {
            m_extractorReactor->removeFlag(flag);
         }
      }
      /// <summary>
      /// Hands the message to the PreTranslateMessage subscribers; true when one of them marked it
      /// handled.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      private static unsafe bool FirePreTranslateMessageWorker(tagMSG* msg)
      {
         byte* p = (byte*)msg;
         // The MSG fields are read at byte offsets 0, 8, 16 and 24, the 64-bit layout in which the
         // 32-bit message field is padded to 8 bytes.
         System.Windows.Forms.Message message = System.Windows.Forms.Message.Create(*(System.IntPtr*)p, *(int*)(p + 8), *(System.IntPtr*)(p + 16), *(System.IntPtr*)(p + 24));
         PreTranslateMessageEventArgs args = new PreTranslateMessageEventArgs(message);
         // All subscribers share one args object, so a subscriber can see and change the Handled
         // value set by earlier ones.
         m_pPreTranslateMessageEvent(null, args);
         return args.Handled;
      }
      /// <summary>
      /// Gives WPF's thread filters and preprocessing the message, as a WPF message loop would.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      private static unsafe bool FilterAndPreProcessMessageWPF(tagMSG* msg)
      {
         byte* p = (byte*)msg;
         System.Windows.Interop.MSG wpfMsg = new System.Windows.Interop.MSG();
         wpfMsg.hwnd = *(System.IntPtr*)p;
         wpfMsg.message = *(int*)(p + 8);
         wpfMsg.wParam = *(System.IntPtr*)(p + 16);
         wpfMsg.lParam = *(System.IntPtr*)(p + 24);
         // Uses the same offsets as FirePreTranslateMessageWorker. True means a WPF filter or
         // handler took the message.
         return System.Windows.Interop.ComponentDispatcher.RaiseThreadMessage(ref wpfMsg);
      }
      /// <summary>
      /// Shows the window modally over the owner handle. With persistSizeAndPosition the saved
      /// bounds are restored on load and written back on close.
      /// </summary>
      public static System.Nullable<bool> ShowModalWindow(System.IntPtr owner, System.Windows.Window formToShow, [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
      {
         PrepareWpfWindow(owner, formToShow, persistSizeAndPosition);
         // Blocks until the window closes and returns its DialogResult. The window is not added to
         // the modeless list, so OnModal does not disable it.
         return formToShow.ShowDialog();
      }
      /// <summary>
      /// Shows the window modeless; it is tracked so that it is disabled while a modal operation
      /// runs.
      /// </summary>
      public static void ShowModelessWindow(System.IntPtr owner, System.Windows.Window formToShow, [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
      {
         PrepareWpfWindow(owner, formToShow, persistSizeAndPosition);
         // Tracking only by weak reference means the list never keeps a closed window alive;
         // RemoveDeadWindows later drops the entry.
         AddModelessWindow(new System.WeakReference(formToShow));
         formToShow.Show();
      }
      private static void PrepareWpfWindow(System.IntPtr owner, System.Windows.Window formToShow, bool persistSizeAndPosition)
      {
         if (owner != System.IntPtr.Zero)
         {
            // Owner is set through the interop helper because the owner is a raw handle, not a WPF
            // Window.
            new System.Windows.Interop.WindowInteropHelper(formToShow).Owner = owner;
         }
         // The handlers are static methods, so attaching them creates no reference from this class
         // to the window.
         formToShow.Loaded += new System.Windows.RoutedEventHandler(OnWpfFormLoad_IconWorkaround);
         if (persistSizeAndPosition)
         {
            formToShow.Loaded += new System.Windows.RoutedEventHandler(OnWpfFormLoad_Persistence);
            formToShow.Closed += new System.EventHandler(OnWpfFormClosed_Persistence);
         }
      }

      /// <summary>
      /// The backing fields for Idle, EnterModal and LeaveModal are combined through
      /// Delegate.Combine and Delegate.Remove in the custom accessors.
      /// </summary>
      private static System.EventHandler m_Idle;
      private static System.EventHandler m_EnterModal;
      private static System.EventHandler m_LeaveModal;

      private static DocumentCollection m_docman;
      private static UserConfigurationManager m_userConfigMan;
      private static LongTransactionManager m_longTransactionMan;
      private static EvnoTec.ZaldeLix.Publishing.Publisher m_Publisher;
      private static UnmanagedResources m_unmanagedResources;

      /// <summary>
      /// Holds weak references to every modeless window shown through this class, pruned by
      /// RemoveDeadWindows.
      /// </summary>
      private static System.Collections.Generic.List<WeakReference> m_modelessWindows;
      /// <summary>
      /// Windows disabled by the current modal operation, re-enabled and then cleared when it ends.
      /// </summary>
      private static System.Collections.Generic.List<WeakReference> m_disabledWindows;

      /// <summary>
      /// These WinForms callbacks are consulted only while m_winformsLoaded is true, and each may
      /// be null.
      /// </summary>
      private static OnIdleWinFormsHandler m_pOnIdleWinForms;
      private static EnableWinFormHandler m_pEnableWinForm;
      private static FilterMessageWinFormsHandler m_pFilterMessageWinForms;
      private static PreProcessMessageWinFormsHandler m_pPreProcessMessageWinForms;
      private static OnWinFormsLoadedHandler m_pOnWinFormsLoaded;
      private static OnWpfLoadedHandler m_pOnWpfLoaded;

      private static CreateContextMenuHandler m_pCreateContextMenu;

      private static SystemVariableChangedEventHandler m_pSystemVariableChangedEvent;
      private static SystemVariableChangingEventHandler m_pSystemVariableChangingEvent;
      private static System.EventHandler m_pQuitAbortedEvent;
      private static BeginCloseAllEventHandler m_pBeginCloseAllEvent;
      private static BeginQuitEventHandler m_pBeginQuitEvent;
      private static System.EventHandler m_pQuitWillStartEvent;

      private static PreTranslateMessageEventHandler m_pPreTranslateMessageEvent;

      private static BeginDoubleClickEventHandler m_pBeginDoubleClickEvent;
      private static BeginExtractionEventHandler m_pBeginExtractionEvent;
      private static EndExtractionEventHandler m_pEndExtractionEvent;

      /// <summary>
      /// Null until the first subscription to a reactor-backed event; reactorRelease does nothing
      /// while it is null.
      /// </summary>
      private static unsafe CApplicationReactorImpl* m_appReactor;
      private static unsafe ExtractorReactorImpl* m_extractorReactor;

      /// <summary>
      /// Set only by OnWinformsLoaded and OnWpfLoaded, and checked before every WinForms or WPF
      /// call.
      /// </summary>
      private static bool m_winformsLoaded;
      private static bool m_wpfLoaded;
      private static EvnoTec.ZaldeLix.Windows.Window m_mainWindow;

      private static EvnoTec.ZaldeLix.Runtime.SynchronizationContext.Scope m_syncScope;

      /// <summary>
      /// Integer pixel coordinates used by ConvertToPixelCoords and
      /// ConvertToDeviceIndependentCoords.
      /// </summary>
      protected internal struct POINT
      {
         public POINT(int x, int y)
         {
            this.m_x = x;
            this.m_y = y;
         }
         public int m_x;
         public int m_y;
      };
   } // class ApplicationServices.Application

} // namespace EvnoTec.ZaldeLix.ApplicationServices.Core
