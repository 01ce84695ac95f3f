/*
 * Keeps the ribbon in step with the host. One engine hears document activation and destruction,
 * each document's command, selection and object-modified events, system-variable changes and idle
 * ticks, and re-raises each one through its own public events. Between idle ticks it collects work
 * in a static flag word and a queue of system-variable names. The Idle handler raises IdleEvent so
 * subscribers can read them, then clears both. The current and previous documents are static
 * fields, set on activation and cleared on destruction. DocumentWindow wraps a host document
 * window pointer and passes its properties and actions to native calls; a native reactor it owns
 * feeds its Loaded and Updated events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Runtime;
using Application = EvnoTec.ZaldeLix.ApplicationServices.Application;

namespace EvnoTec.ZaldeLix.Windows.Data
{
   public  sealed partial class RibbonUpdataEngine : IDisposable
    {
        /// <summary>
        /// The queue is created before RegisterReactors because registration subscribes
        /// SystemVariableChanged, which enqueues into it. Its 64 is only a starting capacity and
        /// the queue grows past it. Instance stores the first engine, but each engine built here
        /// registers its own host handlers.
        /// </summary>
        public RibbonUpdataEngine()
            
        {
            this.mSysvarNameSet = new Queue(64);
            RegisterReactors();
        }


        /// <summary>
        /// Subscribers get the engine as sender and the database's ObjectEventArgs unchanged,
        /// through ObjectModified and then OnObjectModified.
        /// </summary>
        public event ObjectEventHandler ObjectModifiedEvent
        {
            add { mObjectModifiedEvent = (ObjectEventHandler) System.Delegate.Combine(mObjectModifiedEvent, value); }
            remove { mObjectModifiedEvent = (ObjectEventHandler) System.Delegate.Remove(mObjectModifiedEvent, value); }
        }

        /// <summary>
        /// Nothing happens with no subscribers. An exception from a subscriber propagates to
        /// whoever raised the event, and later delegates in the list are not called.
        /// </summary>
        protected void raise_ObjectModifiedEvent(object value0, ObjectEventArgs value1)
        {
            if (mObjectModifiedEvent != null) {
                mObjectModifiedEvent(value0, value1);
            }
        }

        private ObjectEventHandler mObjectModifiedEvent;

        public bool unRegDocReactor(Document curDoc)
        {
            
            // A null document or a document without a database returns false, and its handlers
            // stay subscribed. True means all its handlers were detached.
            if (curDoc== null)
                return false;
            
            if (curDoc.Database == null)
                return false;
            
            // regDocReactor calls this before subscribing, so a document activated more than once
            // ends up with one copy of each handler and not several.
            curDoc.ImpliedSelectionChanged -= new EventHandler(this.SelectionChanged);
            curDoc.CommandEnded -= new CommandEventHandler(this.CommandEnded);
            curDoc.CommandCancelled -= new CommandEventHandler(this.CommandCancelled);
            curDoc.CommandWillStart -= new CommandEventHandler(this.CommandWillStart);
            curDoc.LispWillStart -= new LispWillStartEventHandler(this.LispWillStart);
            curDoc.LispCancelled -= new EventHandler(this.LispCancelled);
            curDoc.LispEnded -= new EventHandler(this.LispEnded);
            curDoc.Database.ObjectModified -= new ObjectEventHandler(this.ObjectModified);

            return true;
        }

        /// <summary>
        /// The current document's database reports a modified object to the contextual tabs.
        /// </summary>
        private void ObjectModified(object sender, ObjectEventArgs e)
        {
            OnObjectModified(e);
        }

        /// <summary>
        /// Setting Handled tells WPF's dispatcher the exception was dealt with, so it keeps running
        /// after NetExceptionProcess has reported the exception.
        /// </summary>
        public void UnhandledExceptionProcess(Object sender,
                                              DispatcherUnhandledExceptionEventArgs e)
        {
            NetExceptionProcess(e.Exception);
            e.Handled = true;
        }

        /// <summary>
        /// Looks up the variable's binding first. When OnSysvarImmediateChanged returns false, the
        /// name is queued and kSysVarChanged is set, so the update waits for the next Idle. When it
        /// returns true, nothing is queued. A variable that changes twice before idle is queued
        /// twice, in arrival order.
        /// </summary>
        public void SystemVariableChanged(string sysvar)
        {
           
            SystemVariable sysvarinfo = 
                Application.UIBindings.SystemVariables[sysvar];
            if (!sysvarinfo.OnSysvarImmediateChanged())
            {
                mSysvarNameSet.Enqueue(sysvar);

                mUpdateFlags |= (int)UpdateFlags.kSysVarChanged;
            }
        }

        /// <summary>
        /// Adapter for the host's SystemVariableChanged event; only the variable name is passed on.
        /// </summary>
        public void SystemVariableChanged(Object sender,
                                          SystemVariableChangedEventArgs e)
        {
            SystemVariableChanged(e.Name);
        }


        //选择集变化
        public void SelectionChanged(Object sender, EventArgs e)
        {
           
            // The idle pass will see a selection change. The bound selection collection is also
            // refreshed at once, before SelectionChangedEvent subscribers run.
            mUpdateFlags |= (int) UpdateFlags.kSelectionChanged;

            // Reads the static current document, not the sender. It is null after the current
            // document was destroyed and before another one is activated.
            Document curDoc = m_curDoc;
            
            Application.UIBindings.Collections.Selection.UpdateSelect(curDoc,false);

            OnSelectionChangedEvent(e);
        }

        //命令执行结束事件
        public void CommandEnded(Object sender,CommandEventArgs e)
        {
            // mbNoNeedRefreshSelection is shared with CommandCancelled, so whichever of the two
            // arrives first after CommandWillStart does the refresh, and the other skips it.
            System.Exception ex = null;
            if (mbNoNeedRefreshSelection)
            {
                mUpdateFlags |= (int)UpdateFlags.kSelectionChanged;

                mbNoNeedRefreshSelection = false;

                Document curDoc = m_curDoc;

                Application.UIBindings.Collections.Selection.UpdateSelect(curDoc,false);

                OnSelectionChangedEvent(e);
            }

            // The selection refresh above runs outside this try, so exceptions from selection
            // subscribers reach the host. Exceptions from CommandEndedEvent subscribers are
            // reported through NetExceptionProcess and swallowed.
            try
            {
                OnCommandEndedEvent(e);
            }
            catch (System.Exception _ex)
            {
                ex = _ex;
                NetExceptionProcess(ex);
            }
        }

        //命令执行取消事件
        public void CommandCancelled(Object sender, CommandEventArgs e)
        {
            // Mirrors CommandEnded, with the same one-shot selection refresh and the same
            // exception handling, but raises CommandCancelledEvent.
            System.Exception ex = null;

            if (mbNoNeedRefreshSelection)
            {
                mUpdateFlags |= (int)UpdateFlags.kSelectionChanged;

                mbNoNeedRefreshSelection = false;

                Document curDoc = m_curDoc;

                Application.UIBindings.Collections.Selection.UpdateSelect(curDoc,false);

                OnSelectionChangedEvent(e);
            }

            try
            {
                OnCommandCancelledEvent(e);
            }
            catch (System.Exception _ex)
            {
                ex = _ex;
                NetExceptionProcess(ex);
            }
        }

        //Lisp命令将要执行事件
        public void LispWillStart(Object sender, LispWillStartEventArgs e)
        {
        }

        //Lisp命令执行取消事件
        public void LispCancelled(Object sender, EventArgs e)
        {
        }

        //Lisp命令执行完毕事件
        public void LispEnded(System.Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Lets ribbon controls broadcast to RibbonControlEvent subscribers. A throwing subscriber
        /// is reported and swallowed, and the subscribers after it in the invocation list are
        /// skipped.
        /// </summary>
        public void FireRibbonControlEvent(Object sender, RibbonControlEventArgs args)
        {
            try
            {
                raise_RibbonControlEvent(sender, args);
            }
            catch (System.Exception ex)
            {
                NetExceptionProcess(ex);
            }
        }

        /// <summary>
        /// Raised after the current document, database, editor and per-document handlers have been
        /// switched to the incoming document.
        /// </summary>
        public event DocumentCollectionEventHandler DocumentActivatedEvent
        {
            add { mDocumentActivatedEvent = (DocumentCollectionEventHandler) System.Delegate.Combine(mDocumentActivatedEvent, value); }
            remove { mDocumentActivatedEvent = (DocumentCollectionEventHandler) System.Delegate.Remove(mDocumentActivatedEvent, value); }
        }
        protected void raise_DocumentActivatedEvent(object value0, DocumentCollectionEventArgs value1)
        {
            if (mDocumentActivatedEvent != null) {
                mDocumentActivatedEvent(value0, value1);
            }
        }
    private DocumentCollectionEventHandler mDocumentActivatedEvent;

        /// <summary>
        /// Raised from DocumentToBeActivated, after SetCurDoc, so CurDoc already returns the
        /// incoming document.
        /// </summary>
        public event DocumentCollectionEventHandler DocumentPreActivatedEvent
        {
            add { mDocumentPreActivatedEvent = (DocumentCollectionEventHandler) System.Delegate.Combine(mDocumentPreActivatedEvent, value); }
            remove { mDocumentPreActivatedEvent = (DocumentCollectionEventHandler) System.Delegate.Remove(mDocumentPreActivatedEvent, value); }
        }
        protected void raise_DocumentPreActivatedEvent(object value0, DocumentCollectionEventArgs value1)
        {
            if (mDocumentPreActivatedEvent != null)
            {
                mDocumentPreActivatedEvent(value0, value1);
            }
        }
    private DocumentCollectionEventHandler mDocumentPreActivatedEvent;

        /// <summary>
        /// Raised after the dying document's handlers are detached, but before CurDoc and OldDoc
        /// are cleared. Subscribers can still reach that document through them.
        /// </summary>
        public event DocumentCollectionEventHandler DocumentDestroyEvent
        {
            add { mDocumentDestroyEvent = (DocumentCollectionEventHandler)System.Delegate.Combine(mDocumentDestroyEvent, value); }
            remove { mDocumentDestroyEvent = (DocumentCollectionEventHandler)System.Delegate.Remove(mDocumentDestroyEvent, value); }
        }

        protected void raise_DocumentDestroyEvent(object value0, DocumentCollectionEventArgs value1)
        {
            if (mDocumentDestroyEvent != null)
            {
                mDocumentDestroyEvent(value0, value1);
            }
        }

        private DocumentCollectionEventHandler mDocumentDestroyEvent;

        /// <summary>
        /// Raised from DocumentToBeDestroyed when the document manager's count is one or less at
        /// that moment.
        /// </summary>
        public event EventHandler ZeroDocumentEvent
        {
            add { mZeroDocumentEvent = (EventHandler) System.Delegate.Combine(mZeroDocumentEvent, value); }
            remove { mZeroDocumentEvent = (EventHandler) System.Delegate.Remove(mZeroDocumentEvent, value); }
        }
        protected void raise_ZeroDocumentEvent(object value0, System.EventArgs value1) {
            if (mZeroDocumentEvent != null) {
                mZeroDocumentEvent(value0, value1);
            }
        }
    private EventHandler mZeroDocumentEvent;

        /// <summary>
        /// Raised on each host idle tick, just before the flags and queue are cleared. Subscribers
        /// must read them during the call.
        /// </summary>
        public event EventHandler IdleEvent
        {
            add { mIdleEvent = (EventHandler) System.Delegate.Combine(mIdleEvent, value); }
            remove { mIdleEvent = (EventHandler) System.Delegate.Remove(mIdleEvent, value); }
        }

        protected void raise_IdleEvent(object value0, System.EventArgs value1)
        {
            if (mIdleEvent != null) {
                mIdleEvent(value0, value1);
            }
        }

        private EventHandler mIdleEvent;

        /// <summary>
        /// Raised from SelectionChanged, and from the first command end or cancel after a start. In
        /// both cases it comes after UpdateSelect.
        /// </summary>
        public event EventHandler SelectionChangedEvent
        {
            add { mSelectionChangedEvent = (EventHandler) System.Delegate.Combine(mSelectionChangedEvent, value); }
            remove { mSelectionChangedEvent = (EventHandler) System.Delegate.Remove(mSelectionChangedEvent, value); }
        }

        protected void raise_SelectionChangedEvent(object value0, System.EventArgs value1)
        {
            if (mSelectionChangedEvent != null) {
                mSelectionChangedEvent(value0, value1);
            }
        }
        private EventHandler mSelectionChangedEvent;

        public event RibbonControlEventHandler RibbonControlEvent
        {
            add { mRibbonControlEvent = (RibbonControlEventHandler) System.Delegate.Combine(mRibbonControlEvent, value); }
            remove { mRibbonControlEvent = (RibbonControlEventHandler) System.Delegate.Remove(mRibbonControlEvent, value); }
        }
        
        protected void raise_RibbonControlEvent(object value0, RibbonControlEventArgs value1)
        {
            if (mRibbonControlEvent != null) {
                mRibbonControlEvent(value0, value1);
            }
        }

        private RibbonControlEventHandler mRibbonControlEvent;

        /// <summary>
        /// Raised after mbNoNeedRefreshSelection is set, so subscribers already see
        /// NoNeedRefreshSelection as true.
        /// </summary>
        public event CommandEventHandler CommandWillStartEvent
        {
            add { mCommandWillStartEvent = (CommandEventHandler) System.Delegate.Combine(mCommandWillStartEvent, value); }
            remove { mCommandWillStartEvent = (CommandEventHandler) System.Delegate.Remove(mCommandWillStartEvent, value); }
        }

        protected void raise_CommandWillStartEvent(object value0, CommandEventArgs value1)
        {
            if (mCommandWillStartEvent != null) {
                mCommandWillStartEvent(value0, value1);
            }
        }

        private CommandEventHandler mCommandWillStartEvent;

        public event CommandEventHandler CommandEndedEvent
        {
            add { mCommandEndedEvent = (CommandEventHandler) System.Delegate.Combine(mCommandEndedEvent, value); }
            remove { mCommandEndedEvent = (CommandEventHandler) System.Delegate.Remove(mCommandEndedEvent, value); }
        }

        protected void raise_CommandEndedEvent(object value0, CommandEventArgs value1)
        {
            if (mCommandEndedEvent != null) {
                mCommandEndedEvent(value0, value1);
            }
        }

        private CommandEventHandler mCommandEndedEvent;

        public event CommandEventHandler CommandCancelledEvent
        {
            add { mCommandCancelledEvent = (CommandEventHandler) System.Delegate.Combine(mCommandCancelledEvent, value); }
            remove { mCommandCancelledEvent = (CommandEventHandler) System.Delegate.Remove(mCommandCancelledEvent, value); }
        }

        protected void raise_CommandCancelledEvent(object value0, CommandEventArgs value1)
        {
            if (mCommandCancelledEvent != null) {
                mCommandCancelledEvent(value0, value1);
            }
        }

        private CommandEventHandler mCommandCancelledEvent;

        public event CommandEventHandler NetCommandStartEvent
        {
            add { mNetCommandStartEvent = (CommandEventHandler) System.Delegate.Combine(mNetCommandStartEvent, value); }
            remove { mNetCommandStartEvent = (CommandEventHandler) System.Delegate.Remove(mNetCommandStartEvent, value); }
        }

        protected void raise_NetCommandStartEvent(object value0, CommandEventArgs value1)
        {
            if (mNetCommandStartEvent != null) {
                mNetCommandStartEvent(value0, value1);
            }
        }
        private CommandEventHandler mNetCommandStartEvent;

        /// <summary>
        /// Static and shared by every engine. The getter returns null until something assigns a
        /// control.
        /// </summary>
        public static System.Windows.Controls.Control RibbonControl {
            get { return RibbonControlHolder.mRibbonControl; }
            set { RibbonControlHolder.mRibbonControl = value; }
        }

        // The WPF control sits in its own class, so that the engine loads where PresentationFramework is absent (Mono).
        private static class RibbonControlHolder { internal static System.Windows.Controls.Control mRibbonControl; }

        /// <summary>
        /// The first call builds the engine, which subscribes to the host at once. Cleanup clears
        /// the stored instance, so the next call builds and registers a new engine.
        /// </summary>
        public static RibbonUpdataEngine Instance()
        {
            if (mRibbonUpdataEngine == null)
                mRibbonUpdataEngine = new RibbonUpdataEngine();

            return mRibbonUpdataEngine;
        }
        
        /// <summary>
        /// The document that was current before the last switch. It is null at start and reset to
        /// null when that document is destroyed.
        /// </summary>
        public static Document OldDoc()
        {
            return m_oldDoc;
        }

        public static Document CurDoc()
        {
            return m_curDoc;
        }
        
        /// <summary>
        /// Comes from the host's working database, not from CurDoc.
        /// </summary>
        public static Database CurDwg()
        {
            return HostApplicationServices.WorkingDatabase;
        }

        /// <summary>
        /// Copies the native null-terminated text into a new managed string.
        /// </summary>
        public string getOemProductName()
        {
            unsafe
            {
                return new string(Module1.GetOemProductName() );
            }
        }

        /// <summary>
        /// Returns null when no resource file is named, or when the library cannot be created.
        /// Otherwise it asks the library for a 32 by 32 icon by its resource name.
        /// </summary>
        public System.Windows.Media.ImageSource getCustomIconFromFile()
        {
            string resFile = getCustomResFileName();
            if (string.IsNullOrEmpty(resFile)) {
                return null;
            }
            IResource library = ZwResourceCenter.Instance.CreateResourceLibrary(resFile, false, "");
            if (library != null) {
                System.Drawing.Size requestSize = new System.Drawing.Size(32, 32);
                return (System.Windows.Media.ImageSource) library.getResourceIcon("IDI_ZALDELIX_OEM_RIBBON_APPMENU_LOGO", requestSize);
            }
            return null;
        }

        /// <summary>
        /// An empty source rectangle takes the whole icon, and empty size options keep its native
        /// size. bGetBigIcon is passed straight to the native call.
        /// </summary>
        public ImageSource getOemAppIcon(Boolean bGetBigIcon)
        {
            unsafe
            {
                IntPtr hIcon = new IntPtr((void*) Module1.GetOemAppIcon(bGetBigIcon));
                Int32Rect sourceRect = Int32Rect.Empty;
                return Imaging.CreateBitmapSourceFromHIcon(hIcon, sourceRect, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
        }

        public static DataBindings UIBindings
        {
            get
            {
                return Application.UIBindings;
            }
        }
        /// <summary>
        /// Tests one bit of the static flag word. For example, after SelectionChanged,
        /// HasUpdateFlag(kSelectionChanged) stays true until the next Idle resets it.
        /// </summary>
        public static bool HasUpdateFlag(UpdateFlags flag) {
            return (mUpdateFlags & (int) flag) != 0;
        }


        /// <summary>
        /// Bits only accumulate here. In this code only ResetState clears them, and it clears all
        /// of them at once.
        /// </summary>
        public static void setUpdateFlag(UpdateFlags flag) {
            mUpdateFlags |= (int) flag;
        }
        public static void RemoveHelpContext() {
            Module1.zcedPopHelpContext();
        }
        public static void InvokeHelp() {
            Module1.zcadInvokeHelp();
        }
        /// <summary>
        /// True from CommandWillStart until the next command end or cancel clears it.
        /// </summary>
        public static bool NoNeedRefreshSelection
        {
          get
          {
            return mbNoNeedRefreshSelection;
          }
        }
        /// <summary>
        /// Stored as a short. Any nonzero value reads as true, and setRibbonSelectMode writes only
        /// 1 or 0.
        /// </summary>
        public static bool IsContextual
        {
          get
          {
            return mbIsContextual != (short) 0;
          }
        }
        public static void setRibbonSelectMode(bool value)
        {
            mbIsContextual = (short) (value ? 1 : 0);
        }

        /// <summary>
        /// Changed only by SetCurDoc, or set to null by DocumentToBeDestroyed. Static, so it
        /// outlives any one engine.
        /// </summary>
        private static Document m_curDoc;

        private static Document m_oldDoc;

        /// <summary>
        /// Follows m_curDoc. It is assigned on activation and set to null when the current document
        /// is destroyed.
        /// </summary>
        private Database mCurDB;

        private static RibbonUpdataEngine mRibbonUpdataEngine;

        /// <summary>
        /// Same lifetime as mCurDB: set from the activated document, and null after that document
        /// is destroyed.
        /// </summary>
        private Editor mEditor;

        /// <summary>
        /// Names of variables whose bindings deferred their update, kept until the next Idle;
        /// duplicates are kept.
        /// </summary>
        private Queue mSysvarNameSet;

        /// <summary>
        /// Bitmask of UpdateFlags values gathered since the last idle tick. Static, so every engine
        /// shares it.
        /// </summary>
        private static int mUpdateFlags  = 0;

        private static bool mbNoNeedRefreshSelection;

        private static short mbIsContextual;
        private unsafe RibbonUpdata* mpRibbonUpdata;

        private unsafe RibbonUpdataDbReactor* mpReactor;

        private void OnObjectModified(ObjectEventArgs e)
        {
            raise_ObjectModifiedEvent(this, e);
        }

        private void OnDocumentActivated(DocumentCollectionEventArgs e)
        {
            raise_DocumentActivatedEvent(this, e);
        }

        private void OnDocumentPreActivated(DocumentCollectionEventArgs e)
        {
            raise_DocumentPreActivatedEvent(this, e);
        }

        private void OnDocumentDestroy(DocumentCollectionEventArgs e)
        {
            raise_DocumentDestroyEvent(this, e);
        }

        private void OnZeroDocumentEvent(EventArgs e)
        {
            raise_ZeroDocumentEvent(this, e);
        }

        private void OnIdleEvent(EventArgs e)
        {
            raise_IdleEvent(this, e);
        }

        private void OnSelectionChangedEvent(EventArgs e)
        {
            raise_SelectionChangedEvent(this, e);
        }

        private void OnCommandWillStartEvent(CommandEventArgs e)
        {
            raise_CommandWillStartEvent(this, e);
        }

        private void OnCommandEndedEvent(CommandEventArgs e)
        {
           raise_CommandEndedEvent(this, e);
        }

        private void OnCommandCancelledEvent(CommandEventArgs e)
        {
            raise_CommandCancelledEvent(this, e);
        }

        internal void OnNetCommandStartEvent(CommandEventArgs e)
        {
            raise_NetCommandStartEvent(this, e);
        }

        /// <summary>
        /// Called after idle subscribers have run, and during Cleanup. It drops every pending flag
        /// and queued name.
        /// </summary>
        private void ResetState()
        {
            mUpdateFlags     = 0;

            mSysvarNameSet.Clear();
        }

        /// <summary>
        /// Checks the document by reference against every document the manager lists. For example,
        /// a document already removed from the manager gives false. The enumerator is disposed
        /// whether the loop returns early or not.
        /// </summary>
        private bool IsDocValid(Document doc)
        {
            if (doc == null)  return false; 

            IEnumerator pEnum = EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.GetEnumerator();

            try
            {
                while(pEnum.MoveNext())
                {
                    Document pdoc = (Document)pEnum.Current;
                    if (doc == pdoc)
                        return true;
                }
            }
            finally
            {
                IDisposable disposable = pEnum as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            return false;
        }


        /// <summary>
        /// With false, nothing happens. With true, Cleanup unhooks every host subscription this
        /// engine made.
        /// </summary>
        protected void Dispose(bool A_0)
        {
            if (A_0)
            {
                Cleanup();
            }
        }
        /// <summary>
        /// Suppressing finalization is harmless; disposal work has already run through
        /// Dispose(true).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Hears the documents and system variables: the document manager's activation and
        /// destruction, each document's command, lisp and selection events, and the host's
        /// system-variable changes.
        /// </summary>
        private void RegisterReactors()
        {
            DocumentCollection docs = EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager;
            docs.DocumentToBeActivated += new DocumentCollectionEventHandler(this.DocumentToBeActivated);
            docs.DocumentActivated += new DocumentCollectionEventHandler(this.DocumentActivated);
            docs.DocumentToBeDestroyed += new DocumentCollectionEventHandler(this.DocumentToBeDestroyed);
            EvnoTec.ZaldeLix.ApplicationServices.Core.Application.SystemVariableChanged += new SystemVariableChangedEventHandler(this.SystemVariableChanged);
            EvnoTec.ZaldeLix.ApplicationServices.Core.Application.Idle += new EventHandler(this.Idle);
            // Runs the activation path once straight away, so an engine created while a drawing is
            // open hooks that drawing without waiting for an activation. A null active document
            // makes DocumentActivated return early.
            DocumentActivated(docs, new DocumentCollectionEventArgs(docs.MdiActiveDocument));
        }

        /// <summary>
        /// The ribbon updates when the host is idle: its subscribers read the update flags and
        /// the queued variables, which then start afresh.
        /// </summary>
        private void Idle(object sender, EventArgs e)
        {
            // Subscribers must run before the reset. In the reverse order they would get an empty
            // flag word and an empty queue.
            OnIdleEvent(e);
            ResetState();
        }

        /// <summary>
        /// Returns false without subscribing when the document or its database is null. The
        /// unRegDocReactor call first means activating the same document again does not double its
        /// handlers.
        /// </summary>
        private bool regDocReactor(Document curDoc)
        {
            if (curDoc == null || curDoc.Database == null)
                return false;
            unRegDocReactor(curDoc);
            curDoc.ImpliedSelectionChanged += new EventHandler(this.SelectionChanged);
            curDoc.CommandEnded += new CommandEventHandler(this.CommandEnded);
            curDoc.CommandCancelled += new CommandEventHandler(this.CommandCancelled);
            curDoc.CommandWillStart += new CommandEventHandler(this.CommandWillStart);
            curDoc.LispWillStart += new LispWillStartEventHandler(this.LispWillStart);
            curDoc.LispCancelled += new EventHandler(this.LispCancelled);
            curDoc.LispEnded += new EventHandler(this.LispEnded);
            curDoc.Database.ObjectModified += new ObjectEventHandler(this.ObjectModified);
            return true;
        }

        /// <summary>
        /// The incoming document becomes current before the pre-activation subscribers run, so
        /// they see the outgoing one as OldDoc and the incoming one as CurDoc.
        /// </summary>
        private void DocumentToBeActivated(object sender, DocumentCollectionEventArgs e)
        {
            SetCurDoc(e.Document);
            OnDocumentPreActivated(e);
        }

        /// <summary>
        /// Ignores null and the document that is already current. For example, with A current,
        /// activating B calls this twice, from DocumentToBeActivated and then DocumentActivated.
        /// The first call sets Old to A and Cur to B; the second is a no-op, so OldDoc stays A and
        /// does not become B.
        /// </summary>
        private static void SetCurDoc(Document doc)
        {
            if (doc == null || doc == m_curDoc)
                return;
            m_oldDoc = m_curDoc;
            m_curDoc = doc;
        }

        /// <summary>
        /// A null document leaves everything unchanged. The previous document's handlers are not
        /// removed here; each activation only adds the incoming document's handlers.
        /// </summary>
        private void DocumentActivated(object sender, DocumentCollectionEventArgs e)
        {
            if (e.Document == null)
                return;
            SetCurDoc(e.Document);
            // Database and editor are taken from m_curDoc after SetCurDoc, so they always belong
            // to the document now current.
            mCurDB = m_curDoc.Database;
            mEditor = m_curDoc.Editor;
            regDocReactor(m_curDoc);
            OnDocumentActivated(e);
        }

        private void DocumentToBeDestroyed(object sender, DocumentCollectionEventArgs e)
        {
            // The order is: detach, then notify, then forget. Detaching first stops the dying
            // document's events reaching the engine while its subscribers run.
            unRegDocReactor(e.Document);
            OnDocumentDestroy(e);
            if (e.Document == m_oldDoc)
                m_oldDoc = null;
            // After the current document goes, CurDoc stays null until the next activation, and
            // OldDoc keeps whatever it held unless that was this document.
            if (e.Document == m_curDoc)
            {
                m_curDoc = null;
                mCurDB = null;
                mEditor = null;
            }
            // For example, closing the only open drawing while the manager still reports Count 1
            // raises ZeroDocumentEvent.
            if (EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.Count <= 1)
                OnZeroDocumentEvent(EventArgs.Empty);
        }

        public void CommandWillStart(Object sender, CommandEventArgs e)
        {
            // While the command runs the contextual tabs leave the selection alone; the first
            // command end or cancel refreshes it once.
            mbNoNeedRefreshSelection = true;
            OnCommandWillStartEvent(e);
        }

        /// <summary>
        /// Runs a command line in the current document, as if typed; with bActivate the
        /// document's window is activated first.
        /// </summary>
        public void ExecuteCommand(string cmd, bool bActivate)
        {
            // Prefers the current document and falls back to the MDI active one, for instance
            // after the current document was destroyed. With no document, or a null or empty
            // command, nothing is posted.
            Document doc = m_curDoc ?? EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            if (doc == null || string.IsNullOrEmpty(cmd))
                return;
            if (bActivate)
                EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument = doc;
            Module1.zcPostCommandLine(cmd);
        }

        /// <summary>
        /// The OEM resource file named in the host's profile; empty when there is none.
        /// </summary>
        private string getCustomResFileName()
        {
            return Module1.zcGetOemResourceFile();
        }

        /// <summary>
        /// Reverses RegisterReactors for the manager, system-variable and idle events, and removes
        /// the current document's handlers. The static current and old documents are left as they
        /// are.
        /// </summary>
        private void Cleanup()
        {
            DocumentCollection docs = EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager;
            if (docs != null)
            {
                docs.DocumentToBeActivated -= new DocumentCollectionEventHandler(this.DocumentToBeActivated);
                docs.DocumentActivated -= new DocumentCollectionEventHandler(this.DocumentActivated);
                docs.DocumentToBeDestroyed -= new DocumentCollectionEventHandler(this.DocumentToBeDestroyed);
            }
            EvnoTec.ZaldeLix.ApplicationServices.Core.Application.SystemVariableChanged -= new SystemVariableChangedEventHandler(this.SystemVariableChanged);
            EvnoTec.ZaldeLix.ApplicationServices.Core.Application.Idle -= new EventHandler(this.Idle);
            unRegDocReactor(m_curDoc);
            ResetState();
            // Only clears the stored singleton when it is this engine, so disposing another engine
            // leaves Instance unchanged.
            if (mRibbonUpdataEngine == this)
                mRibbonUpdataEngine = null;
        }
    }
}

namespace EvnoTec.ZaldeLix.Windows
{
  public partial class DocumentWindow : EvnoTec.ZaldeLix.Windows.Window
  {
    /// <summary>
    /// Native reactor created in ConnectDocWindowReactor and released on Dispose(true). It stays
    /// null for windows built with the parameterless constructor until they are connected.
    /// </summary>
    private unsafe DocWindowReactor* m_pDocWindowReactor;
    private DocumentWindowLoadedEventHandler m_documentWindowLoadedEvent;
    private DocumentWindowUpdatedEventHandler m_documentWindowUpdatedEvent;
    /// <summary>
    /// Wraps a document window of the host, which keeps owning it. The window's reactor reports
    /// its Loaded and Updated notifications to this wrapper.
    /// </summary>
    protected unsafe DocumentWindow(ZcApDocWindow* docWindow)
      : base(new IntPtr((void*) docWindow), false)
    {
      // Connecting during construction means Loaded and Updated notifications can reach this
      // wrapper from the start.
      this.ConnectDocWindowReactor(docWindow);
    }
    /// <summary>
    /// A document window a plug-in makes (WPFDocumentWindow); it gets its native window when it
    /// is added to the document window collection.
    /// </summary>
    protected DocumentWindow()
    {
    }
    internal unsafe void ConnectDocWindowReactor(ZcApDocWindow* docWindow)
    {
      // Allocates native memory and builds the reactor in place, handing it the window and this
      // wrapper. If the allocation returns null, the field stays null and no window events arrive.
      DocWindowReactor* reactor = (DocWindowReactor*) Module1.@new((ulong) 16);
      this.m_pDocWindowReactor = reactor != (DocWindowReactor*) 0 ? Module1.ConstructDocWindowReactor(reactor, docWindow, this) : (DocWindowReactor*) 0;
    }
    /// <summary>
    /// Reads false when there is no native window.
    /// </summary>
    public unsafe bool IsFloating
    {
        [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        ZcApDocWindow* imp_obj = this.GetImpObj();
        if ((imp_obj != (ZcApDocWindow*) 0))
        {
          return Module1.IsDocWindowFloating(imp_obj);
        }
        return false;
      }
    }
    /// <summary>
    /// Reads true when there is no native window, unlike IsFloating.
    /// </summary>
    public unsafe bool CanUpdate
    {
        [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        ZcApDocWindow* imp_obj = this.GetImpObj();
        if ((imp_obj != (ZcApDocWindow*) 0))
        {
          return Module1.CanDocWindowUpdate(imp_obj);
        }
        return true;
      }
    }
    /// <summary>
    /// Also reads true when there is no native window.
    /// </summary>
    public unsafe bool CanClose
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            ZcApDocWindow* imp_obj = this.GetImpObj();
            if ((imp_obj != (ZcApDocWindow*)0))
            {
                return Module1.CanDocWindowClose(imp_obj);
            }
            return true;
        }
    }
    /// <summary>
    /// Goes through the virtual GetDocumentInternal, so a subclass can supply its own document
    /// object.
    /// </summary>
    public object Document
    {
      get
      {
        return this.GetDocumentInternal();
      }
    }
    /// <summary>
    /// Null when there is no native window. Otherwise the native title is copied into a new managed
    /// string.
    /// </summary>
    public unsafe string Title
    {
      get
      {
        string string_result = null;
        ZcApDocWindow* imp_obj = this.GetImpObj();
        if ((imp_obj != (ZcApDocWindow*) 0))
        {
          string_result = new string(Module1.GetDocWindowTitle(imp_obj));
        }
        return string_result;
      }
    }
    /// <summary>
    /// Raised by OnDocumentWindowUpdated, which the reactor can call because it was given this
    /// wrapper.
    /// </summary>
    public event DocumentWindowUpdatedEventHandler DocumentWindowUpdated
    {
      add
      {
        this.m_documentWindowUpdatedEvent = (DocumentWindowUpdatedEventHandler) Delegate.Combine(this.m_documentWindowUpdatedEvent, value);
      }
      remove
      {
        this.m_documentWindowUpdatedEvent = (DocumentWindowUpdatedEventHandler) Delegate.Remove(this.m_documentWindowUpdatedEvent, value);
      }
    }
    /// <summary>
    /// Raised by OnDocumentWindowLoaded, which reaches the subscribers in the same way.
    /// </summary>
    public event DocumentWindowLoadedEventHandler DocumentWindowLoaded
    {
      add
      {
        this.m_documentWindowLoadedEvent = (DocumentWindowLoadedEventHandler) Delegate.Combine(this.m_documentWindowLoadedEvent, value);
      }
      remove
      {
        this.m_documentWindowLoadedEvent = (DocumentWindowLoadedEventHandler) Delegate.Remove(this.m_documentWindowLoadedEvent, value);
      }
    }
    /// <summary>
    /// Does nothing when the wrapper has no native window yet.
    /// </summary>
    public unsafe void Close()
    {
      ZcApDocWindow* imp_obj = this.GetImpObj();
      if (imp_obj != (ZcApDocWindow*) 0)
      {
          Module1.CloseDocWindow(imp_obj);
      }
    }
    /// <summary>
    /// Does nothing without a native window, like Close.
    /// </summary>
    public unsafe void Activate()
    {
      ZcApDocWindow* imp_obj = this.GetImpObj();
      if (imp_obj != (ZcApDocWindow*) 0)
      {
          Module1.ActivateDocWindow(imp_obj);
      }
    }
    /// <summary>
    /// Returns null for a null pointer, or when the application has no document window collection.
    /// Each call builds a new wrapper and registers the native pointer and wrapper pair with the
    /// collection; it does not look up an existing wrapper.
    /// </summary>
    public static unsafe DocumentWindow Create(ZcApDocWindow* docWindow)
    {
      if (docWindow == null)
      {
        return null;
      }
      DocumentWindow current;
      MultiDocWindowCollection windowCollection = Application.DocumentWindowCollection;
      if (windowCollection == null)
      {
        return null;
      }
      current = new DocumentWindow(docWindow);
      windowCollection.AddDocumentWindow(docWindow, current);
      return current;
    }
    /// <summary>
    /// Converts the IntPtr and follows the pointer overload, including its null results.
    /// </summary>
    public static unsafe DocumentWindow Create(IntPtr unmanagedPointer)
    {
      return DocumentWindow.Create((ZcApDocWindow*) unmanagedPointer.ToPointer());
    }
    /// <summary>
    /// Does nothing without subscribers. Otherwise each subscriber gets this window and a new
    /// EventArgs.
    /// </summary>
    public void OnDocumentWindowLoaded()
    {
      if (this.m_documentWindowLoadedEvent != null)
      {
        EventArgs args = new EventArgs();
        this.m_documentWindowLoadedEvent(this, args);
      }
    }
    /// <summary>
    /// Same pattern as OnDocumentWindowLoaded, for the Updated subscribers.
    /// </summary>
    public void OnDocumentWindowUpdated()
    {
      if (this.m_documentWindowUpdatedEvent != null)
      {
        EventArgs args = new EventArgs();
        this.m_documentWindowUpdatedEvent(this, args);
      }
    }
    /// <summary>
    /// Reinterprets the base's UnmanagedObject. It is zero for a plug-in window that has not yet
    /// received its native window, which is why the callers check for zero.
    /// </summary>
    public unsafe ZcApDocWindow* GetImpObj()
    {
      IntPtr unmanagedObject = this.UnmanagedObject;
      return (ZcApDocWindow*) ((void*) unmanagedObject);
    }
    /// <summary>
    /// Destroys the reactor, then frees it with the same size used when it was allocated.
    /// </summary>
    private unsafe void ReleaseDocWindowReactor()
    {
      DocWindowReactor* sys_alloc_at;
      DocWindowReactor* reactor_ptr = this.m_pDocWindowReactor;
      if (reactor_ptr != (DocWindowReactor*) 0)
      {
        sys_alloc_at = reactor_ptr;
        Module1.DestructDocWindowReactor(sys_alloc_at);
        Module1.delete(sys_alloc_at, (ulong) 16);
      }
    }
    /// <summary>
    /// Left empty, so disposing the wrapper never deletes the native window, which the host owns.
    /// </summary>
    protected override void DeleteUnmanagedObject()
    {
    }
    /// <summary>
    /// Null without a native window. Otherwise the window's native document pointer is wrapped
    /// through RXObject.Create, with false passed as its second argument.
    /// </summary>
    protected unsafe virtual object GetDocumentInternal()
    {
      ZcApDocWindow* imp_obj = this.GetImpObj();
      if ((imp_obj != (ZcApDocWindow*) 0))
      {
        System.IntPtr docPtr;
        ZcRxObject* ptr_doc = Module1.GetDocWindowDocument(imp_obj);
        docPtr = new IntPtr((void*) ptr_doc);
        return EvnoTec.ZaldeLix.Runtime.RXObject.Create(docPtr, false);
      }
      return null;
    }
    /// <summary>
    /// The attribute lets corrupted-state exceptions, such as an access violation in native code,
    /// still run the finally below. So base.Dispose(true) happens even if releasing the reactor
    /// faults.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      // On the non-disposing path the native reactor is left alone, and only the base class is
      // disposed.
      if (!A_0)
      {
        base.Dispose(false);
      }
      else
      {
        try
        {
          this.ReleaseDocWindowReactor();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      return;
    }
  }
}
