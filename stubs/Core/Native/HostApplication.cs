// Stand-in for the host CAD's application-wide notifications (quit, close all, double-click, data
// extraction), which the layer's application and extraction reactors forward; its modal state; the
// work it runs in the application context; and its message pump.
using System;
using System.Collections.Generic;

internal static class HostApplication
{
    /// <summary>
    /// Each handler returns true to veto the quit.
    /// </summary>
    public static event Func<bool> BeginQuit;
    public static event Action QuitWillStart;
    public static event Action QuitAborted;

    /// <summary>
    /// True when no handler vetoed.
    /// </summary>
    public static bool OnBeginQuit()
    {
        bool vetoed = false;
        if (BeginQuit != null)
        {
            foreach (Func<bool> handler in BeginQuit.GetInvocationList())
            {
                vetoed |= handler();
            }
        }
        return !vetoed;
    }

    public static void OnQuitWillStart() { QuitWillStart?.Invoke(); }
    public static void OnQuitAborted() { QuitAborted?.Invoke(); }

    /// <summary>
    /// Each handler returns true to veto closing all documents.
    /// </summary>
    public static event Func<bool> BeginCloseAll;
    public static event Action<EvnoTec.ZaldeLix.Geometry.Point3d> BeginDoubleClick;
    public static event Action BeginExtraction;
    public static event Action EndExtraction;

    /// <summary>
    /// True when no handler vetoed.
    /// </summary>
    public static bool OnBeginCloseAll()
    {
        bool vetoed = false;
        if (BeginCloseAll != null)
        {
            foreach (Func<bool> handler in BeginCloseAll.GetInvocationList())
            {
                vetoed |= handler();
            }
        }
        return !vetoed;
    }

    public static void OnBeginDoubleClick(EvnoTec.ZaldeLix.Geometry.Point3d location) { BeginDoubleClick?.Invoke(location); }
    public static void OnBeginExtraction() { BeginExtraction?.Invoke(); }
    public static void OnEndExtraction() { EndExtraction?.Invoke(); }

    /// <summary>
    /// Runs one of the host's modal dialogs: the layer hears that a modal state begins and ends.
    /// </summary>
    public static void RunModal(Action dialog)
    {
        EvnoTec.ZaldeLix.ApplicationServices.Core.Application.OnModal(true);
        try
        {
            dialog();
        }
        finally
        {
            EvnoTec.ZaldeLix.ApplicationServices.Core.Application.OnModal(false);
        }
    }

    private static readonly Queue<Action> s_applicationContext = new Queue<Action>();

    /// <summary>
    /// Work to run in the application context: at once when no command runs, else as soon as the
    /// host is back at its command prompt.
    /// </summary>
    public static void ExecuteInApplicationContext(Action work)
    {
        s_applicationContext.Enqueue(work);
        if (!HostCommandLine.CommandActive)
        {
            RunApplicationContext();
        }
    }

    public static void RunApplicationContext()
    {
        while (s_applicationContext.Count > 0)
        {
            s_applicationContext.Dequeue()();
        }
    }

    private static bool s_messageFilterInstalled;

    /// <summary>
    /// Dispatches the messages waiting in the host thread's queue; each goes first to the layer's
    /// message routing, which may handle it, and then is not dispatched.
    /// </summary>
    public static void PumpMessages()
    {
        if (!s_messageFilterInstalled)
        {
            System.Windows.Forms.Application.AddMessageFilter(new MessageFilter());
            s_messageFilterInstalled = true;
        }
        System.Windows.Forms.Application.DoEvents();
    }

    private sealed class MessageFilter : System.Windows.Forms.IMessageFilter
    {
        private bool m_routing;

        /// <summary>
        /// Lays the message out as the native MSG record: hwnd, message, wParam, lParam. While the
        /// layer routes a message it runs WinForms' filters, this one among them, which then lets
        /// the message pass (WinForms' loop runs those filters again on a message the layer
        /// leaves).
        /// </summary>
        public unsafe bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            if (m_routing)
            {
                return false;
            }
            byte* msg = stackalloc byte[sizeof(tagMSG)];
            for (int i = 0; i < sizeof(tagMSG); i++)
            {
                msg[i] = 0;
            }
            *(IntPtr*)msg = m.HWnd;
            *(int*)(msg + 8) = m.Msg;
            *(IntPtr*)(msg + 16) = m.WParam;
            *(IntPtr*)(msg + 24) = m.LParam;
            m_routing = true;
            try
            {
                return EvnoTec.ZaldeLix.ApplicationServices.Core.Application.OnPreTranslateMessage((tagMSG*)msg)
                    || HostRibbonUpdata.PreTranslateMessage(m.Msg, m.WParam, m.LParam, m.HWnd);
            }
            finally
            {
                m_routing = false;
            }
        }
    }
}
