/*
 * Connects the host's live-preview notifications to managed code. Eight static events cover the
 * will-start, started, will-end and ended steps of both preview and recording. Subscribing to any
 * of them creates one shared native reactor, whose callbacks reach the internal On* methods. Those
 * methods build a LivePreviewEventArgs for the document and raise the matching event through the
 * public raise_ methods, and the two will-start callbacks report back to the host through the
 * AbortPreview flag. Static helpers queue actions for the host and ask whether a document is
 * previewing or recording.
 */
using System;
using System.Collections.Generic;
using Cadgem = Zcad;
using EvnoTec.ZaldeLix.Runtime;
using System.Diagnostics.SymbolStore;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    [Wrapper("ZcEdLivePreview")]
    public sealed partial class LivePreview : DisposableWrapper
    {
        #region static member vairables
        /// <summary>
        /// One native reactor, created on demand and shared by all eight events and all instances.
        /// </summary>
        static unsafe ZcMgdLivePreviewReactor* mpReactor = null;
        /// <summary>
        /// Multicast delegate lists where null means no subscribers; each event's add and remove
        /// accessors rebuild its list through the helpers below.
        /// </summary>
        private static EventHandler<LivePreviewEventArgs> m_handlerPreviewWillStart;
        private static EventHandler<LivePreviewEventArgs> m_handlerPreviewStarted;
        private static EventHandler<LivePreviewEventArgs> m_handlerPreviewWillEnd;
        private static EventHandler<LivePreviewEventArgs> m_handlerPreviewEnded;
        private static EventHandler<LivePreviewEventArgs> m_handlerRecordingWillStart;
        private static EventHandler<LivePreviewEventArgs> m_handlerRecordingStarted;
        private static EventHandler<LivePreviewEventArgs> m_handlerRecordingWillEnd;
        private static EventHandler<LivePreviewEventArgs> m_handlerRecordingEnded;
        #endregion

        #region signatures
        static LivePreview()
        {
        }
        #endregion

        #region private static methods
        /// <summary>
        /// The first subscription to any of the static events builds the native reactor, which
        /// from then on forwards the host's preview and recording notifications to the On*
        /// methods below.
        /// </summary>
        private static unsafe void AddEventHandler(
            ref EventHandler<LivePreviewEventArgs> source,
            EventHandler<LivePreviewEventArgs> target)
        {
            if (null == mpReactor)
            {
                // Allocates raw native memory of the reactor's size and then constructs the
                // reactor in it; the allocation alone leaves the reactor unconstructed.
                ZcMgdLivePreviewReactor* memory = (ZcMgdLivePreviewReactor*)Module1.@new((ulong)sizeof(ZcMgdLivePreviewReactor));
                mpReactor = Module1.ZcMgdLivePreviewReactor_Construct(memory);
            }
            // Delegate.Combine returns a new delegate, so the field is passed by ref to store it;
            // combining with a null target leaves the list unchanged.
            source = (EventHandler<LivePreviewEventArgs>)Delegate.Combine(source, target);
        }

        private static void RemoveEventHandler(
            ref EventHandler<LivePreviewEventArgs> source,
            EventHandler<LivePreviewEventArgs> target)
        {
            // Removing the last handler leaves null, and removing one that is not present changes
            // nothing. The reactor stays in place either way.
            source = (EventHandler<LivePreviewEventArgs>)Delegate.Remove(source, target);
        }

        private static void RaiseEventHandler(
            ref EventHandler<LivePreviewEventArgs> source,
            Object sender, LivePreviewEventArgs args)
        {
            // With no subscribers the call is skipped, so raising an empty event does nothing.
            if (null != source)
                source(sender, args);
        }
        #endregion


        #region public member events
        /// <summary>
        /// Static: a handler stays subscribed across all documents until it is removed.
        /// </summary>
        public static event EventHandler<LivePreviewEventArgs> PreviewEnded
        {
            add
            {
                AddEventHandler(ref m_handlerPreviewEnded, value);
            }

            remove
            {
                RemoveEventHandler(ref m_handlerPreviewEnded, value);
            }
        }

        /// <summary>
        /// Public, so the event can also be raised from outside; every handler runs synchronously
        /// on the calling thread.
        /// </summary>
        public static void raise_PreviewEnded(object sender, LivePreviewEventArgs args)
        {
            RaiseEventHandler(ref m_handlerPreviewEnded, sender, args);
        }

        /// <summary>
        /// Unlike the other events, this one is per instance and keeps no handler list. Adding a
        /// handler queues it as a one-time action, with a null sender and a LivePreviewEventArgs
        /// made for the active document at the moment of subscribing.
        /// </summary>
        public event EventHandler<LivePreviewEventArgs> Previewing
        {
            add
            {
                // The object array matches the handler's (sender, e) signature: a null sender,
                // then the event arguments, which LivePreviewAction passes to DynamicInvoke.
                QueueAction(new LivePreviewAction(value, new object[] { null, new LivePreviewEventArgs() }));
            }
            remove
            {
            }
        }

        public static event EventHandler<LivePreviewEventArgs> PreviewStarted
        {
            add
            {
                AddEventHandler(ref m_handlerPreviewStarted, value);
            }

            remove
            {
                RemoveEventHandler(ref m_handlerPreviewStarted, value);
            }
        }

        public static void raise_PreviewStarted(object sender, LivePreviewEventArgs args)
        {
            RaiseEventHandler(ref m_handlerPreviewStarted, sender, args);
        }

        public static event EventHandler<LivePreviewEventArgs> PreviewWillEnd
        {
            add
            {
                AddEventHandler(ref m_handlerPreviewWillEnd, value);
            }

            remove
            {
                RemoveEventHandler(ref m_handlerPreviewWillEnd, value);
            }
        }

        public static void raise_PreviewWillEnd(object sender, LivePreviewEventArgs args)
        {
            RaiseEventHandler(ref m_handlerPreviewWillEnd, sender, args);
        }

        public static event EventHandler<LivePreviewEventArgs> PreviewWillStart
        {
            add
            {
                AddEventHandler(ref m_handlerPreviewWillStart, value);
            }

            remove
            {
                RemoveEventHandler(ref m_handlerPreviewWillStart, value);
            }
        }

        public static void raise_PreviewWillStart(object sender, LivePreviewEventArgs args)
        {
            RaiseEventHandler(ref m_handlerPreviewWillStart, sender, args);
        }

        public static event EventHandler<LivePreviewEventArgs> RecordingEnded
        {
            add
            {
                AddEventHandler(ref m_handlerRecordingEnded, value);
            }

            remove
            {
                RemoveEventHandler(ref m_handlerRecordingEnded, value);
            }
        }

        public static void raise_RecordingEnded(object sender, LivePreviewEventArgs args)
        {
            RaiseEventHandler(ref m_handlerRecordingEnded, sender, args);
        }

        public static event EventHandler<LivePreviewEventArgs> RecordingStarted
        {
            add
            {
                AddEventHandler(ref m_handlerRecordingStarted, value);
            }

            remove
            {
                RemoveEventHandler(ref m_handlerRecordingStarted, value);
            }
        }

        public static void raise_RecordingStarted(object sender, LivePreviewEventArgs args)
        {
            RaiseEventHandler(ref m_handlerRecordingStarted, sender, args);
        }

        public static event EventHandler<LivePreviewEventArgs> RecordingWillEnd
        {
            add
            {
                AddEventHandler(ref m_handlerRecordingWillEnd, value);
            }

            remove
            {
                RemoveEventHandler(ref m_handlerRecordingWillEnd, value);
            }
        }

        public static void raise_RecordingWillEnd(object sender, LivePreviewEventArgs args)
        {
            RaiseEventHandler(ref m_handlerRecordingWillEnd, sender, args);
        }

        public static event EventHandler<LivePreviewEventArgs> RecordingWillStart
        {
            add
            {
                AddEventHandler(ref m_handlerRecordingWillStart, value);
            }

            remove
            {
                RemoveEventHandler(ref m_handlerRecordingWillStart, value);
            }
        }

        public static void raise_RecordingWillStart(object sender, LivePreviewEventArgs args)
        {
            RaiseEventHandler(ref m_handlerRecordingWillStart, sender, args);
        }
        #endregion

        #region member functions
        internal unsafe ZcEdLivePreview* GetImpObj()
        {
            // The native object's address comes from the wrapper's UnmanagedObject handle.
            return (ZcEdLivePreview*)UnmanagedObject.ToPointer();
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            // Frees the native object, passing the size of ZcEdLivePreview to the sized delete.
            Module1.delete((void*)GetImpObj(), (ulong)sizeof(ZcEdLivePreview));
        }
        #endregion

        #region static member functions
        internal static void Initialize()
        {

        }

        internal static unsafe void OnPreviewEnded(ZcApDocument* pDoc)
        {
            // Host callbacks raise with a null sender; the document travels in the event
            // arguments.
            raise_PreviewEnded(null, new LivePreviewEventArgs(pDoc));
        }

        internal static unsafe void OnPreviewStarted(ZcApDocument* pDoc)
        {
            raise_PreviewStarted(null, new LivePreviewEventArgs(pDoc));
        }

        internal static unsafe void OnPreviewWillEnd(ZcApDocument* pDoc)
        {
            raise_PreviewWillEnd(null, new LivePreviewEventArgs(pDoc));
        }

        internal static unsafe Cadgem.ErrorStatus OnPreviewWillStart(ZcApDocument* pDoc)
        {
            // All handlers share this one args object, so the flag the last handler leaves
            // decides. One handler setting AbortPreview true can be undone by a later one setting
            // it false.
            LivePreviewEventArgs e = new LivePreviewEventArgs(pDoc);
            raise_PreviewWillStart(null, e);
            // Returns the fixed nonzero status when AbortPreview is left true, and 0 otherwise.
            return (Cadgem.ErrorStatus)(e.AbortPreview ? 20117 : 0);
        }

        internal static unsafe void OnRecordingEnded(ZcApDocument* pDoc)
        {
            raise_RecordingEnded(null, new LivePreviewEventArgs(pDoc));
        }

        internal static unsafe void OnRecordingStarted(ZcApDocument* pDoc)
        {
            raise_RecordingStarted(null, new LivePreviewEventArgs(pDoc));
        }

        internal static unsafe void OnRecordingWillEnd(ZcApDocument* pDoc)
        {
            raise_RecordingWillEnd(null, new LivePreviewEventArgs(pDoc));
        }

        internal static unsafe Cadgem.ErrorStatus OnRecordingWillStart(ZcApDocument* pDoc)
        {
            // Recording uses the same AbortPreview flag and the same returned statuses as preview
            // start.
            LivePreviewEventArgs e = new LivePreviewEventArgs(pDoc);
            raise_RecordingWillStart(null, e);
            return (Cadgem.ErrorStatus)(e.AbortPreview ? 20117 : 0);
        }

        /// <summary>
        /// The host runs the action at its next idle time, or calls its OnAborted when the preview
        /// it belongs to ends first.
        /// </summary>
        public static void QueueAction(LivePreviewActionBase action)
        {
            // Rejects null before it reaches the native queue.
            if (null == action)
                throw new ArgumentNullException("action");
            Module1.zcedQueueLivePreviewAction(action);
        }

        /// <summary>
        /// False for a null document, as when no document is active.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsPreviewRecording(Document document)
        {
            if (null == document)
                return false;
            return Module1.zcedIsLivePreviewRecording(document.GetImpObj());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsPreviewStarted(Document document)
        {
            // Same null rule as IsPreviewRecording.
            if (null == document)
                return false;
            return Module1.zcedIsLivePreviewStarted(document.GetImpObj());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsPreviewRecording()
        {
            // Reads the active MDI document at call time.
            return IsPreviewRecording(EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsPreviewStarted()
        {
            return IsPreviewStarted(EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument);
        }
        #endregion
    }
}
