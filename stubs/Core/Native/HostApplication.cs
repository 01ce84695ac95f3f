// Stand-in for the host CAD's application-wide notifications (quit), which the layer's application
// reactor forwards.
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
}
