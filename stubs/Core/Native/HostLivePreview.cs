// Stand-in for the host CAD's live preview: per document, whether a preview is shown or recorded,
// the notifications raised when that starts and ends, and the actions queued to run while idle.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.EditorInput;

internal static class HostLivePreview
{
    private static readonly HashSet<HostDocument> s_previewing = new HashSet<HostDocument>();
    private static readonly HashSet<HostDocument> s_recording = new HashSet<HostDocument>();
    private static readonly List<LivePreviewActionBase> s_queue = new List<LivePreviewActionBase>();

    /// <summary>
    /// Each handler returns true to veto the start.
    /// </summary>
    public static event Func<HostDocument, bool> PreviewWillStart;
    public static event Action<HostDocument> PreviewStarted;
    public static event Action<HostDocument> PreviewWillEnd;
    public static event Action<HostDocument> PreviewEnded;
    public static event Func<HostDocument, bool> RecordingWillStart;
    public static event Action<HostDocument> RecordingStarted;
    public static event Action<HostDocument> RecordingWillEnd;
    public static event Action<HostDocument> RecordingEnded;

    public static bool IsPreviewing(HostDocument document) { return s_previewing.Contains(document); }
    public static bool IsRecording(HostDocument document) { return s_recording.Contains(document); }

    /// <summary>
    /// False when a handler vetoed or the preview is already shown.
    /// </summary>
    public static bool StartPreview(HostDocument document)
    {
        if (s_previewing.Contains(document) || Vetoed(PreviewWillStart, document))
        {
            return false;
        }
        s_previewing.Add(document);
        PreviewStarted?.Invoke(document);
        return true;
    }

    /// <summary>
    /// Actions still queued when the preview ends are aborted.
    /// </summary>
    public static void EndPreview(HostDocument document)
    {
        if (!s_previewing.Contains(document))
        {
            return;
        }
        PreviewWillEnd?.Invoke(document);
        s_previewing.Remove(document);
        AbortQueuedActions();
        PreviewEnded?.Invoke(document);
    }

    /// <summary>
    /// Ends every recording and preview, as when the user moves on.
    /// </summary>
    public static void EndAll()
    {
        foreach (HostDocument document in new List<HostDocument>(s_recording))
        {
            EndRecording(document);
        }
        foreach (HostDocument document in new List<HostDocument>(s_previewing))
        {
            EndPreview(document);
        }
    }

    public static bool StartRecording(HostDocument document)
    {
        if (s_recording.Contains(document) || Vetoed(RecordingWillStart, document))
        {
            return false;
        }
        s_recording.Add(document);
        RecordingStarted?.Invoke(document);
        return true;
    }

    public static void EndRecording(HostDocument document)
    {
        if (!s_recording.Contains(document))
        {
            return;
        }
        RecordingWillEnd?.Invoke(document);
        s_recording.Remove(document);
        RecordingEnded?.Invoke(document);
    }

    public static void QueueAction(LivePreviewActionBase action)
    {
        s_queue.Add(action);
    }

    public static int QueuedActionCount
    {
        get { return s_queue.Count; }
    }

    /// <summary>
    /// Runs the queued actions in order; the host calls it when idle. Actions queued while these
    /// run wait for the next call.
    /// </summary>
    public static void ExecuteQueuedActions()
    {
        LivePreviewActionBase[] actions = s_queue.ToArray();
        s_queue.Clear();
        foreach (LivePreviewActionBase action in actions)
        {
            action.Execute();
        }
    }

    public static void AbortQueuedActions()
    {
        LivePreviewActionBase[] actions = s_queue.ToArray();
        s_queue.Clear();
        foreach (LivePreviewActionBase action in actions)
        {
            action.OnAborted();
        }
    }

    private static bool Vetoed(Func<HostDocument, bool> handlers, HostDocument document)
    {
        bool vetoed = false;
        if (handlers != null)
        {
            foreach (Func<HostDocument, bool> handler in handlers.GetInvocationList())
            {
                vetoed |= handler(document);
            }
        }
        return vetoed;
    }
}
