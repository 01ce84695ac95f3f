namespace EvnoTec.ZaldeLix.ApplicationServices
{
    using EvnoTec.ZaldeLix.Colors;
    using System;
    using EvnoTec.ZaldeLix.Geometry;
    using EvnoTec.ZaldeLix.Runtime;
    using EvnoTec.ZaldeLix.EditorInput;
    using Microsoft.VisualC.MFC;
    using System.Collections;
    using EvnoTec.ZaldeLix.GraphicsSystem;

    #region Document class

    /// <summary>
    /// This class manages client interfaces to a single ZRX document (i.e., file and contents).
    /// </summary>
    [Wrapper("ZcApDocument")]
    public sealed partial class Document : DisposableWrapper
    {
        #region GetImpObj()

        /// <summary>
        /// The pointer is valid only while the native document exists; do not keep it beyond that.
        /// </summary>
        internal unsafe ZcApDocument* GetImpObj()
        {
            return (ZcApDocument*)UnmanagedObject.ToPointer();
        }

        #endregion GetImpObj()

        #region Constructor

        /// <summary>
        /// The host owns the native document, so the wrapper never deletes it.
        /// </summary>
        private unsafe Document(ZcApDocument* doc)
            : base((IntPtr)doc, false)
        {
        }

        #endregion Constructor

        #region Create()

        /// <summary>
        /// This function Creates a Document wrapper object 
        /// from the appropriate RxD document object.
        /// </summary>
        /// <param name="unmanagedPointer">ARX object being passed</param>
        /// <returns>new Document</returns>

        public static unsafe Document Create(IntPtr unmanagedPointer)
        {
            // Same lookup as the internal overload; the pointer must refer to a native document.
            return Create((ZcApDocument*)unmanagedPointer.ToPointer());
        }

        /// <summary>
        /// One wrapper per native document: an existing wrapper is returned, so handlers, Editor
        /// and UserData stay shared. A new wrapper is registered before it is returned, so the next
        /// call finds it.
        /// </summary>
        internal static unsafe Document Create(ZcApDocument* doc)
        {
            Document docNET;
            DocumentCollection docMgrNET = Core.Application.DocumentManager;
            docNET = docMgrNET.LookupDocument(doc);
            if (docNET == null)
            {
                docNET = new Document(doc);
                docMgrNET.AddDocument(doc, docNET);
            }
            return docNET;
        }

        #endregion Create()

        #region Event Firing Functions

        /// <summary>
        /// All Fire methods below run their handlers synchronously, in subscription order, on the
        /// calling thread. If a handler throws, later handlers are skipped and the exception
        /// reaches the caller.
        /// </summary>
        internal void FireBeginDocumentClose(DocumentBeginCloseEventArgs e)
        {
            if (null != mEBeginDocumentClose)
            {
                // Every handler receives the same args object, so a Veto from any one of them
                // shows in e.IsVetoed once this returns.
                mEBeginDocumentClose(this, e);
            }
        }

        internal void FireBeginDwgOpen(DrawingOpenEventArgs e)
        {
            if (null != mEBeginDwgOpen)
            {
                mEBeginDwgOpen(this, e);
            }
        }

        internal void FireCloseAborted(EventArgs e)
        {
            if (null != mECloseAborted)
            {
                mECloseAborted(this, e);
            }
        }

        internal void FireCloseWillStart(EventArgs e)
        {
            if (null != mECloseWillStart)
            {
                mECloseWillStart(this, e);
            }
        }

        internal void FireCommandCancelled(CommandEventArgs e)
        {
            if (null != mECommandCancelled)
            {
                mECommandCancelled(this, e);
            }
        }

        internal void FireCommandEnded(CommandEventArgs e)
        {
            if (null != mECommandEnded)
            {
                mECommandEnded(this, e);
            }
        }

        internal void FireCommandFailed(CommandEventArgs e)
        {
            if (null != mECommandFailed)
            {
                mECommandFailed(this, e);
            }
        }

        internal void FireCommandWillStart(CommandEventArgs e)
        {
            if (null != mECommandWillStart)
            {
                mECommandWillStart(this, e);
            }
        }

        internal void FireEndDwgOpen(DrawingOpenEventArgs e)
        {
            if (null != mEEndDwgOpen)
            {
                mEEndDwgOpen(this, e);
            }
        }

        internal void FireImpliedSelectionChanged(EventArgs e)
        {
            if (null != mEImpliedSelectionChanged)
            {
                mEImpliedSelectionChanged(this, e);
            }
        }

        internal void FireLispCancelled(EventArgs e)
        {
            if (null != mELispCancelled)
            {
                mELispCancelled(this, e);
            }
        }

        internal void FireLispEnded(EventArgs e)
        {
            if (null != mELispEnded)
            {
                mELispEnded(this, e);
            }
        }

        internal void FireLispWillStart(LispWillStartEventArgs e)
        {
            if (null != mELispWillStart)
            {
                mELispWillStart(this, e);
            }
        }

        internal void FireUnknownCommand(UnknownCommandEventArgs e)
        {
            if (null != mEUnknownCommand)
            {
                mEUnknownCommand(this, e);
            }
        }

        internal void FireViewChanged(EventArgs e)
        {
            if (null != mEViewChanged)
            {
                mEViewChanged(this, e);
            }
        }
        #endregion

        #region Event callback

        /// <summary>
        /// One reactor per document, built on the first subscription to any event that uses
        /// addReactorFlag and then shared by all of them.
        /// </summary>
        internal unsafe CEditorReactorImpl* mDocEditorReactor = null;

        /// <summary>
        /// Each event owns one bit. The reactor is built at most once, and later calls only add
        /// their bit.
        /// </summary>
        internal unsafe void addReactorFlag(int flag)
        {
            if (null == this.mDocEditorReactor)
            {
                // Raw native memory sized for the reactor; nothing is constructed here, and
                // Initialize sets it up.
                CEditorReactorImpl *pReactorImpl = (CEditorReactorImpl *)NativeMethods.@new((ulong)sizeof(CEditorReactorImpl));
                try
                {
                    if (null != pReactorImpl)
                    {
                        this.mDocEditorReactor = pReactorImpl->Initialize(this);
                    }
                    else
                    {
                        this.mDocEditorReactor = null;
                    }
                }
                catch (System.Exception ex)
                {
                    // If Initialize throws, the block is freed and the field stays null, so the
                    // next subscription tries again from scratch.
                    NativeMethods.delete((void*)pReactorImpl, (ulong)sizeof(CEditorReactorImpl));
                    throw;
                }
            }
            this.mDocEditorReactor->addFlag(flag);
        }

        internal unsafe void removeReactorFlag(int flag)
        {
            if (null != this.mDocEditorReactor)
            {
                this.mDocEditorReactor->removeFlag(flag);
            }
        }

        /// <summary>
        /// The document reactor of the layout and modeless-operation events, built on the first
        /// subscription to one of them.
        /// </summary>
        internal unsafe CDocumentReactorImpl* mDocReactor = null;

        internal unsafe void reactorAddRef(int flag)
        {
            if (null == this.mDocReactor)
            {
                CDocumentReactorImpl* pReactorImpl = (CDocumentReactorImpl*)NativeMethods.@new((ulong)sizeof(CDocumentReactorImpl));
                this.mDocReactor = pReactorImpl->Initialize(this);
            }
            this.mDocReactor->addFlag(flag);
        }

        internal unsafe void reactorRelease(int flag)
        {
            if (null != this.mDocReactor)
            {
                this.mDocReactor->removeFlag(flag);
            }
        }

        /// <summary>
        /// A null handler field means no subscribers, and then that event's reactor bit is off.
        /// Bits: UnknownCommand 0x0001, CommandWillStart 0x0002, CommandEnded 0x0004,
        /// CommandCancelled 0x0008, CommandFailed 0x0010, LispWillStart 0x0020, LispEnded 0x0040,
        /// LispCancelled 0x0080, BeginDocumentClose 0x0100, CloseAborted 0x0200, CloseWillStart
        /// 0x0400, ImpliedSelectionChanged 0x0800, ViewChanged 0x1000, BeginDwgOpen 0x2000,
        /// EndDwgOpen 0x4000.
        /// </summary>
        internal DocumentBeginCloseEventHandler mEBeginDocumentClose = null;
        internal DrawingOpenEventHandler mEBeginDwgOpen = null;
        internal EventHandler mECloseAborted = null;
        internal EventHandler mECloseWillStart = null;
        internal CommandEventHandler mECommandCancelled = null;
        internal CommandEventHandler mECommandEnded = null;
        internal CommandEventHandler mECommandFailed = null;
        internal CommandEventHandler mECommandWillStart = null;
        internal DrawingOpenEventHandler mEEndDwgOpen = null;
        internal EventHandler mEImpliedSelectionChanged = null;
        internal EventHandler mELispCancelled = null;
        internal EventHandler mELispEnded = null;
        internal LispWillStartEventHandler mELispWillStart = null;
        internal UnknownCommandEventHandler mEUnknownCommand = null;
        internal EventHandler mEViewChanged = null;
        /// <summary>
        /// These four use reactorAddRef and reactorRelease with their own bits: LayoutSwitched
        /// 0x8000, LayoutSwitching 0x10000, ModelessOperationWillStart 0x20000,
        /// ModelessOperationEnded 0x40000. A new event needs a bit none of these uses.
        /// </summary>
        internal LayoutSwitchedEventHandler m_pLayoutSwithedEvent = null;
        internal LayoutSwitchingEventHandler m_pLayoutSwithingEvent = null;
        internal ModelessOperationEventHandler m_pModelessOperationWillStartEvent = null;
        internal ModelessOperationEventHandler m_pModelessOperationEndedEvent = null;

        /// <summary>
        /// When the  BeginDwgOpen  event is raised,
        /// an event handler for this event is called with DrawingOpenEventArgs that
        /// contains the AutoCAD document.
        /// </summary>
        public event DrawingOpenEventHandler BeginDwgOpen
        {
            add
            {
                // The bit is requested only when the first handler joins; later handlers just
                // extend the list.
                if (null == this.mEBeginDwgOpen)
                {
                    this.addReactorFlag(0x2000);
                }
                this.mEBeginDwgOpen = (DrawingOpenEventHandler)Delegate.Combine(this.mEBeginDwgOpen, value);
            }
            remove
            {
                // Delegate.Remove drops the last matching entry, and removing a handler not in the
                // list leaves it as it was. The bit goes only when the list becomes empty.
                DrawingOpenEventHandler del1 = (DrawingOpenEventHandler)Delegate.Remove(this.mEBeginDwgOpen, value);
                this.mEBeginDwgOpen = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x2000);
                }
            }
        }

        /// <summary>
        /// When the  BeginDocumentClose  event is raised,
        /// an event handler for this event is called with DocumentBeginCloseEventArgs that
        /// contains the AutoCAD document.
        /// </summary>
        public event DocumentBeginCloseEventHandler BeginDocumentClose
        {
            add
            {
                if (null == this.mEBeginDocumentClose)
                {
                    // Same pattern with bit 0x0100. Handlers can cancel the close through the
                    // args' Veto.
                    this.addReactorFlag(0x0100);
                }
                this.mEBeginDocumentClose = (DocumentBeginCloseEventHandler)Delegate.Combine(this.mEBeginDocumentClose, value);
            }
            remove
            {
                DocumentBeginCloseEventHandler del1 = (DocumentBeginCloseEventHandler)Delegate.Remove(this.mEBeginDocumentClose, value);
                this.mEBeginDocumentClose = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x0100);
                }
            }
        }

        /// <summary>
        /// When the  CloseAborted  event is raised,
        /// an event handler for this event is called with standard EventArgs.
        /// </summary>	
        public event EventHandler CloseAborted
        {
            add
            {
                if (null == this.mECloseAborted)
                {
                    // Same first-add and last-remove pattern, with bit 0x0200.
                    this.addReactorFlag(0x0200);
                }
                this.mECloseAborted = (EventHandler)Delegate.Combine(this.mECloseAborted, value);
            }
            remove
            {
                EventHandler del1 = (EventHandler)Delegate.Remove(this.mECloseAborted, value);
                this.mECloseAborted = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x0200);
                }
            }
        }

        /// <summary>
        /// When the  CloseWillStart  event is raised,
        /// an event handler for this event is called with standard EventArgs.
        /// </summary>
        public event EventHandler CloseWillStart
        {
            add
            {
                if (null == this.mECloseWillStart)
                {
                    // Same pattern, with bit 0x0400.
                    this.addReactorFlag(0x0400);
                }
                this.mECloseWillStart = (EventHandler)Delegate.Combine(this.mECloseWillStart, value);
            }
            remove
            {
                EventHandler del1 = (EventHandler)Delegate.Remove(this.mECloseWillStart, value);
                this.mECloseWillStart = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x0400);
                }
            }
        }

        /// <summary>
        /// When the  ImpliedSelectionChanged  event is raised,
        /// an event handler for this event is called with standard EventArgs.
        /// </summary>
        public event EventHandler ImpliedSelectionChanged
        {
            add
            {
                if (null == this.mEImpliedSelectionChanged)
                {
                    // Same pattern, with bit 0x0800.
                    this.addReactorFlag(0x0800);
                }
                this.mEImpliedSelectionChanged = (EventHandler)Delegate.Combine(this.mEImpliedSelectionChanged, value);
            }
            remove
            {
                EventHandler del1 = (EventHandler)Delegate.Remove(this.mEImpliedSelectionChanged, value);
                this.mEImpliedSelectionChanged = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x0800);
                }
            }
        }

        /// <summary>
        /// When the  ViewChanged  event is raised,
        /// an event handler for this event is called with standard EventArgs.
        /// </summary>	
        public event EventHandler ViewChanged
        {
            add
            {
                if (null == this.mEViewChanged)
                {
                    // Same pattern, with bit 0x1000.
                    this.addReactorFlag(0x1000);
                }
                this.mEViewChanged = (EventHandler)Delegate.Combine(this.mEViewChanged, value);
            }
            remove
            {
                EventHandler del1 = (EventHandler)Delegate.Remove(this.mEViewChanged, value);
                this.mEViewChanged = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x1000);
                }
            }
        }

        /// <summary>
        /// When the  CommandCancelled  event is raised,
        /// an event handler for this event is called with CommandEventArgs.
        /// </summary>
        public event CommandEventHandler CommandCancelled
        {
            add
            {
                if (null == this.mECommandCancelled)
                {
                    // The four command events use bits 0x0002 to 0x0010, one each, so any of them
                    // can be switched on or off alone.
                    this.addReactorFlag(0x0008);
                }
                this.mECommandCancelled = (CommandEventHandler)Delegate.Combine(this.mECommandCancelled, value);
            }
            remove
            {
                CommandEventHandler del1 = (CommandEventHandler)Delegate.Remove(this.mECommandCancelled, value);
                this.mECommandCancelled = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x0008);
                }
            }
        }

        /// <summary>
        /// When the  CommandEnded  event is raised,
        /// an event handler for this event is called with CommandEventArgs.
        /// </summary>
        public event CommandEventHandler CommandEnded
        {
            add
            {
                if (null == this.mECommandEnded)
                {
                    // Same pattern, with bit 0x0004.
                    this.addReactorFlag(0x0004);
                }
                this.mECommandEnded = (CommandEventHandler)Delegate.Combine(this.mECommandEnded, value);
            }
            remove
            {
                CommandEventHandler del1 = (CommandEventHandler)Delegate.Remove(this.mECommandEnded, value);
                this.mECommandEnded = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x0004);
                }
            }
        }

        /// <summary>
        /// When the  CommandFailed  event is raised,
        /// an event handler for this event is called with CommandEventArgs.
        /// </summary>
        public event CommandEventHandler CommandFailed
        {
            add
            {
                if (null == this.mECommandFailed)
                {
                    // Same pattern, with bit 0x0010.
                    this.addReactorFlag(0x0010);
                }
                this.mECommandFailed = (CommandEventHandler)Delegate.Combine(this.mECommandFailed, value);
            }
            remove
            {
                CommandEventHandler del1 = (CommandEventHandler)Delegate.Remove(this.mECommandFailed, value);
                this.mECommandFailed = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x0010);
                }
            }
        }

        /// <summary>
        /// When the  CommandWillStart  event is raised,
        /// an event handler for this event is called with CommandEventArgs.
        /// </summary>
        public event CommandEventHandler CommandWillStart
        {
            add
            {
                if (null == this.mECommandWillStart)
                {
                    // Same pattern, with bit 0x0002.
                    this.addReactorFlag(0x0002);
                }
                this.mECommandWillStart = (CommandEventHandler)Delegate.Combine(this.mECommandWillStart, value);
            }
            remove
            {
                CommandEventHandler del1 = (CommandEventHandler)Delegate.Remove(this.mECommandWillStart, value);
                this.mECommandWillStart = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x0002);
                }
            }
        }

        /// <summary>
        /// When the  EndDwgOpen  event is raised,
        /// an event handler for this event is called with DrawingOpenEventArgs that
        /// contains the AutoCAD document.
        /// </summary>
        public event DrawingOpenEventHandler EndDwgOpen
        {
            add
            {
                if (null == this.mEEndDwgOpen)
                {
                    // Same pattern as BeginDwgOpen, with the next bit, 0x4000.
                    this.addReactorFlag(0x4000);
                }
                this.mEEndDwgOpen = (DrawingOpenEventHandler)Delegate.Combine(this.mEEndDwgOpen, value);
            }
            remove
            {
                DrawingOpenEventHandler del1 = (DrawingOpenEventHandler)Delegate.Remove(this.mEEndDwgOpen, value);
                this.mEEndDwgOpen = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x4000);
                }
            }
        }

        /// <summary>
        /// When the  LispCancelled  event is raised,
        /// an event handler for this event is called with standard EventArgs.
        /// </summary>
        public event EventHandler LispCancelled
        {
            add
            {
                if (null == this.mELispCancelled)
                {
                    // The three Lisp events use bits 0x0020 to 0x0080.
                    this.addReactorFlag(0x0080);
                }
                this.mELispCancelled = (EventHandler)Delegate.Combine(this.mELispCancelled, value);
            }
            remove
            {
                EventHandler del1 = (EventHandler)Delegate.Remove(this.mELispCancelled, value);
                this.mELispCancelled = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x0080);
                }
            }
        }

        /// <summary>
        /// When the  LispEnded  event is raised,
        /// an event handler for this event is called with standard EventArgs.
        /// </summary>
        public event EventHandler LispEnded
        {
            add
            {
                if (null == this.mELispEnded)
                {
                    // Same pattern, with bit 0x0040.
                    this.addReactorFlag(0x0040);
                }
                this.mELispEnded = (EventHandler)Delegate.Combine(this.mELispEnded, value);
            }
            remove
            {
                EventHandler del1 = (EventHandler)Delegate.Remove(this.mELispEnded, value);
                this.mELispEnded = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x0040);
                }
            }
        }

        /// <summary>
        /// When the  LispWillStart  event is raised,
        /// an event handler for this event is called with LispWillStartEventArgs.
        /// </summary>
        public event LispWillStartEventHandler LispWillStart
        {
            add
            {
                if (null == this.mELispWillStart)
                {
                    // Same pattern, with bit 0x0020.
                    this.addReactorFlag(0x0020);
                }
                this.mELispWillStart = (LispWillStartEventHandler)Delegate.Combine(this.mELispWillStart, value);
            }
            remove
            {
                LispWillStartEventHandler del1 = (LispWillStartEventHandler)Delegate.Remove(this.mELispWillStart, value);
                this.mELispWillStart = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x0020);
                }
            }
        }

        /// <summary>
        /// When the  UnknownCommand  event is raised,
        /// an event handler for this event is called with UnknownCommandEventArgs.
        /// </summary>
        public event UnknownCommandEventHandler UnknownCommand
        {
            add
            {
                if (null == this.mEUnknownCommand)
                {
                    // Lowest bit, 0x0001.
                    this.addReactorFlag(0x0001);
                }
                this.mEUnknownCommand = (UnknownCommandEventHandler)Delegate.Combine(this.mEUnknownCommand, value);
            }
            remove
            {
                UnknownCommandEventHandler del1 = (UnknownCommandEventHandler)Delegate.Remove(this.mEUnknownCommand, value);
                this.mEUnknownCommand = del1;
                if (null == del1)
                {
                    this.removeReactorFlag(0x0001);
                }
            }
        }

        /// <summary>
        /// Same firing rules as the other Fire methods: synchronous, in subscription order,
        /// stopping at the first exception.
        /// </summary>
        internal void FireLayoutSwitched(LayoutSwitchedEventArgs e)
        {
            if (null != this.m_pLayoutSwithedEvent)
            {
                this.m_pLayoutSwithedEvent(this, e);
            }
        }

        internal void FireLayoutSwitching(LayoutSwitchingEventArgs e)
        {
            if (null != this.m_pLayoutSwithingEvent)
            {
                this.m_pLayoutSwithingEvent(this, e);
            }
        }

        internal void FireModelessOperationEnded(ModelessOperationEventArgs e)
        {
            if (null != this.m_pModelessOperationEndedEvent)
            {
                this.m_pModelessOperationEndedEvent(this, e);
            }
        }

        internal void FireModelessOperationWillStart(ModelessOperationEventArgs e)
        {
            if (null != this.m_pModelessOperationWillStartEvent)
            {
                this.m_pModelessOperationWillStartEvent(this, e);
            }
        }

        /// <summary>
        /// When the  LayoutSwitched  event is raised,
        /// an event handler for this event is called with LayoutSwitchedEventArgs.
        /// </summary>
        public event LayoutSwitchedEventHandler LayoutSwitched
        {
            add
            {
                if (null == this.m_pLayoutSwithedEvent)
                {
                    // Here the first handler goes through reactorAddRef, not addReactorFlag, so it
                    // does not use the reactor created in addReactorFlag.
                    this.reactorAddRef(0x8000);
                }
                this.m_pLayoutSwithedEvent = (LayoutSwitchedEventHandler)Delegate.Combine(this.m_pLayoutSwithedEvent, value);
            }
            remove
            {
                LayoutSwitchedEventHandler del1 = (LayoutSwitchedEventHandler)Delegate.Remove(this.m_pLayoutSwithedEvent, value);
                this.m_pLayoutSwithedEvent = del1;
                if (null == del1)
                {
                    // Paired with the reactorAddRef above, and called only when the last handler
                    // leaves.
                    this.reactorRelease(0x8000);
                }
            }
        }

        /// <summary>
        /// When the  LayoutSwitching  event is raised,
        /// an event handler for this event is called with LayoutSwitchingEventArgs.
        /// </summary>
        public event LayoutSwitchingEventHandler LayoutSwitching
        {
            add
            {
                if (null == this.m_pLayoutSwithingEvent)
                {
                    // Same add-ref and release pairing, with bit 0x10000.
                    this.reactorAddRef(0x00010000);
                }
                this.m_pLayoutSwithingEvent = (LayoutSwitchingEventHandler)Delegate.Combine(this.m_pLayoutSwithingEvent, value);
            }
            remove
            {
                LayoutSwitchingEventHandler del1 = (LayoutSwitchingEventHandler)Delegate.Remove(this.m_pLayoutSwithingEvent, value);
                this.m_pLayoutSwithingEvent = del1;
                if (null == del1)
                {
                    this.reactorRelease(0x00010000);
                }
            }
        }

        /// <summary>
        /// When the  ModelessOperationEnded  event is raised,
        /// an event handler for this event is called with ModelessOperationEventArgs.
        /// </summary>
        public event ModelessOperationEventHandler ModelessOperationEnded
        {
            add
            {
                if (null == this.m_pModelessOperationEndedEvent)
                {
                    // Same pairing, with bit 0x40000.
                    this.reactorAddRef(0x00040000);
                }
                this.m_pModelessOperationEndedEvent = (ModelessOperationEventHandler)Delegate.Combine(this.m_pModelessOperationEndedEvent, value);
            }
            remove
            {
                ModelessOperationEventHandler del1 = (ModelessOperationEventHandler)Delegate.Remove(this.m_pModelessOperationEndedEvent, value);
                this.m_pModelessOperationEndedEvent = del1;
                if (null == del1)
                {
                    this.reactorRelease(0x00040000);
                }
            }
        }

        /// <summary>
        /// When the  ModelessOperationWillStart  event is raised,
        /// an event handler for this event is called with ModelessOperationEventArgs.
        /// </summary>
        public event ModelessOperationEventHandler ModelessOperationWillStart
        {
            add
            {
                if (null == this.m_pModelessOperationWillStartEvent)
                {
                    // Same pairing, with bit 0x20000.
                    this.reactorAddRef(0x00020000);
                }
                this.m_pModelessOperationWillStartEvent = (ModelessOperationEventHandler)Delegate.Combine(this.m_pModelessOperationWillStartEvent, value);
            }
            remove
            {
                ModelessOperationEventHandler del1 = (ModelessOperationEventHandler)Delegate.Remove(this.m_pModelessOperationWillStartEvent, value);
                this.m_pModelessOperationWillStartEvent = del1;
                if (null == del1)
                {
                    this.reactorRelease(0x00020000);
                }
            }
        }

        #endregion Event callback

        /// <summary>
        /// Both close methods go through CloseInternal; true selects discard and passes no file
        /// name.
        /// </summary>
        public void CloseAndDiscard()
        {
            this.CloseInternal(true, null);
        }

        public void CloseAndSave(string fileName)
        {
            // false selects the save path, using the given file name.
            this.CloseInternal(false, fileName);
        }

        /// <summary>
        /// Asks the host to close this document, discarding changes or saving them to fileName.
        /// </summary>
        internal unsafe void CloseInternal(bool discard, string fileName)
        {
            Interop.Check(Module1.zcDocManagerPtr()->closeDocument(this.GetImpObj(), discard, fileName));
        }

        #region Document General Class Members

        /// <summary>
        /// This is an accessor for the Editor object that is associated with this docuemnt object.
        /// </summary>
        public Editor Editor
        {
            // Built on first use and then kept, so every caller gets the same Editor for this
            // document.
            get
            {
                if (mEditor == null)
                {
                    mEditor = new Editor(this);
                }
                return mEditor;
            }
        }

        /// <summary>
        /// This is an accessor for the User data collection associated with this document.
        /// </summary>
        public Hashtable UserData
        {
            get
            {
                // Created empty on first read and kept as long as this wrapper. Because Create
                // reuses wrappers, all code working on the same document shares these keys.
                if (mUserResources == null)
                {
                    mUserResources = new Hashtable();
                }
                return mUserResources;
            }
        }

        /// <summary>
        /// This function returns true if the document has a name associated with it,
        /// or false otherwise.
        /// </summary>
        public unsafe bool IsNamedDrawing
        {
            get
            {
                return this.GetImpObj()->isNamedDrawing();
            }
        }

        /// <summary>
        /// This function locks the document for the current global_context
        /// </summary>
        public DocumentLockMode LockMode()
        {
            return LockMode(true);
        }

        /// <summary>
        /// Locks the document for writing until the returned lock is disposed.
        /// </summary>
        public unsafe DocumentLock LockDocument()
        {
            Interop.Check(Module1.zcDocManagerPtr()->lockDocument(this.GetImpObj(), (int)DocumentLockMode.Write, null, null, true));
            return new DocumentLock(this);
        }

        /// <summary>
        /// The document's lock mode; with includeMyLocks, locks held by the current context count.
        /// </summary>
        public unsafe DocumentLockMode LockMode(bool includeMyLocks)
        {
            return (DocumentLockMode)this.GetImpObj()->lockMode(includeMyLocks);
        }

        /// <summary>
        /// The document's drawing database; null while the host has none for it.
        /// </summary>
        internal unsafe EvnoTec.ZaldeLix.DatabaseServices.Database TryGetDatabase()
        {
            return this.GetImpObj()->database();
        }

        /// <summary>
        /// The document's drawing database.
        /// </summary>
        public EvnoTec.ZaldeLix.DatabaseServices.Database Database
        {
            get
            {
                EvnoTec.ZaldeLix.DatabaseServices.Database database = this.TryGetDatabase();
                if (database == null)
                {
                    throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.NoDatabase);
                }
                return database;
            }
        }

        /// <summary>
        /// The application's transaction manager over this document's database; the host owns it.
        /// </summary>
        public unsafe TransactionManager TransactionManager
        {
            get
            {
                return new TransactionManager((IntPtr)this.GetImpObj()->transactionManager(), false);
            }
        }

        /// <summary>
        /// The drawing's file name; for a drawing never saved, the name the host gave it.
        /// </summary>
        public unsafe string Name
        {
            get
            {
                return this.GetImpObj()->fileName();
            }
        }

        /// <summary>
        /// Upgrade the document open state and put up a ribbon if needed.
        /// </summary>
        public unsafe void UpgradeDocOpen()
        {
            this.GetImpObj()->upgradeDocOpen();
        }

        /// <summary>
        /// Downgrade the document open state.
        /// </summary>
        public unsafe void DowngradeDocOpen(bool bPromptForSave)
        {
            this.GetImpObj()->downgradeDocOpen(bPromptForSave);
        }

        /// <summary>
        /// Pushes the desired Dbmod along with some additional flags
        /// </summary>
        unsafe public void PushDbmod()
        {
            this.GetImpObj()->pushDbmod();
        }

        /// <summary>
        /// Pops the desired Dbmod.
        /// </summary>
        unsafe public void PopDbmod()
        {
            this.GetImpObj()->popDbmod();
        }

        /// <summary>
        /// The graphics system manager of this document's drawing window; null when the host has
        /// none for the document.
        /// </summary>
        public unsafe Manager GraphicsManager
        {
            get
            {
                // Made on first use and kept, so the manager's event handlers stay with it.
                if (mGsManager == null)
                {
                    ZcGsManager* pGsManager = Module1.zcgsGetGsManager(this.GetImpObj());
                    if (pGsManager != null)
                    {
                        mGsManager = new Manager(new IntPtr(pGsManager));
                    }
                }
                return mGsManager;
            }
        }

        #endregion

        #region Member variables

        private Hashtable mUserResources = null;
        private Editor mEditor = null;
        private Manager mGsManager;

        #endregion

        #region Internal functions

        /// <summary>
        /// Left empty, so disposing this wrapper never deletes the native document.
        /// </summary>
        protected sealed override void DeleteUnmanagedObject()
        {
        }
        #endregion
    
        /// <summary>
        /// The window the document is shown in; null when it has none.
        /// </summary>
        public unsafe EvnoTec.ZaldeLix.Windows.Window Window
        {
            get
            {
                return EvnoTec.ZaldeLix.Windows.Window.Create(Module1.zcGetDocumentWindow(GetImpObj()));
            }
        }
}
    #endregion
}
