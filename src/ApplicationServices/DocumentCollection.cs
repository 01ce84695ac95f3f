/*
 * Wraps the host's native document manager as a collection of Document objects and as a source of
 * document events. Each public event keeps its own delegate field, and the first handler sets one
 * bit on a native reactor that is built lazily; removing the last handler clears that bit again.
 * Internal Fire methods raise each event with this collection as sender. Count, the active and
 * current document, Add and Open go straight to the manager returned by Module1.zcDocManagerPtr,
 * and creating or opening a document returns whatever document is active afterwards.
 * ExecuteInApplicationContext passes a managed callback to native code through a GCHandle, and the
 * static ApplicationContextCallback frees that handle when it arrives.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
	using System;
	using System.Collections;
	using System.Runtime.CompilerServices;

	using EvnoTec.ZaldeLix.DatabaseServices ;
	using EvnoTec.ZaldeLix.ApplicationServices.Core ;
	using EvnoTec.ZaldeLix.Windows.Data;
	using EvnoTec.ZaldeLix.Runtime;

	/// <summary>
	/// Provides a document-collection class for application-wide access to 
	/// capabilities of the active drawing.
	/// This class implements IEnumerable so you can walk the list of documents
	/// just like an array either via an index or via "foreach(...)" statement.
	/// You can get the current (active) document loaded in ZaldeLix via
	/// 
	///     EvnoTec.ZaldeLix.ApplicationServices.Application.DocumentManager.MdiActiveDocument
	///     
	/// You can get collection of all loaded documents via
	///     
	///     EvnoTec.ZaldeLix.ApplicationServices.Application.DocumentManager
	/// and 
	///     EvnoTec.ZaldeLix.ApplicationServices.Application
	/// themselves are singeltons that ZaldeLix creates.
	/// </summary>



	[Wrapper("ZcApDocManager")]


	  public sealed partial class DocumentCollection : MarshalByRefObject, ICollection
    {
        /// <summary>
        /// Native reactor shared by every event below. It is null until the first subscription to
        /// any event, and only addReactorFlag ever sets it.
        /// </summary>
        private unsafe CDocCollReactorImpl* mDocumentEventReactor;

        /// <summary>
        /// Each handler field below backs one public event. A field is null exactly when its event
        /// has no subscribers, and the add and remove accessors test that to decide when to change
        /// the reactor bit.
        /// </summary>
        private DocumentCollectionEventHandler mEDocumentActivated;

        private DocumentActivationChangedEventHandler mEDocumentActivationChanged;

        private DocumentCollectionEventHandler mEDocumentBecameCurrent;

        private DocumentCollectionEventHandler mEDocumentCreated;

        private DocumentCollectionEventHandler mEDocumentCreateStarted;

        private DocumentCollectionEventHandler mDocumentCreationCanceled;

        private DocumentDestroyedEventHandler mDocumentDestroyed;

        private DocumentLockModeChangedEventHandler mEDocumentLockModeChanged;

        private DocumentLockModeChangeVetoedEventHandler mEDocumentLockModeChangeVetoed;

        private DocumentLockModeWillChangeEventHandler mDocumentLockModeWillChange;

        private DocumentCollectionEventHandler mEDocumentToBeActivated;

        private DocumentCollectionEventHandler mEDocumentToBeDeactivated;

        private DocumentCollectionEventHandler mEDocumentToBeDestroyed;

        /// <summary>
        /// Every event uses its own bit: 1 lock mode changed, 2 lock mode will change, 4 lock mode
        /// change vetoed, 8 destroyed, 16 create started, 32 created, 64 to be destroyed, 128
        /// creation canceled, 256 became current, 512 to be activated, 1024 to be deactivated, 2048
        /// activation changed, 4096 activated.
        /// </summary>
        public event DocumentCollectionEventHandler DocumentActivated
        {
            add
            {
                // The bit is set before the handler is combined, and only while the list is still
                // empty. A second or later handler therefore causes no native call.
                if (this.mEDocumentActivated == null)
                {
                    this.addReactorFlag(4096);
                }
                this.mEDocumentActivated = (DocumentCollectionEventHandler)Delegate.Combine(this.mEDocumentActivated, value);
            }
            remove
            {
                this.mEDocumentActivated = (DocumentCollectionEventHandler)Delegate.Remove(this.mEDocumentActivated, value);
                // This is tested after the removal, so the bit is cleared only once the last
                // handler is gone and the combined delegate has become null.
                if (this.mEDocumentActivated == null)
                {
                    this.removeReactorFlag(4096);
                }
            }
        }

        public event DocumentActivationChangedEventHandler DocumentActivationChanged
        {
            add
            {
                if (this.mEDocumentActivationChanged == null)
                {
                    this.addReactorFlag(2048);
                }
                this.mEDocumentActivationChanged = (DocumentActivationChangedEventHandler)Delegate.Combine(this.mEDocumentActivationChanged, value);
            }
            remove
            {
                this.mEDocumentActivationChanged = (DocumentActivationChangedEventHandler)Delegate.Remove(this.mEDocumentActivationChanged, value);
                if (this.mEDocumentActivationChanged == null)
                {
                    this.removeReactorFlag(2048);
                }
            }
        }

        public event DocumentCollectionEventHandler DocumentBecameCurrent
        {
            add
            {
                if (this.mEDocumentBecameCurrent == null)
                {
                    this.addReactorFlag(256);
                }
                this.mEDocumentBecameCurrent = (DocumentCollectionEventHandler)Delegate.Combine(this.mEDocumentBecameCurrent, value);
            }
            remove
            {
                this.mEDocumentBecameCurrent = (DocumentCollectionEventHandler)Delegate.Remove(this.mEDocumentBecameCurrent, value);
                if (this.mEDocumentBecameCurrent == null)
                {
                    this.removeReactorFlag(256);
                }
            }
        }

        public event DocumentCollectionEventHandler DocumentCreated
        {
            add
            {
                if (this.mEDocumentCreated == null)
                {
                    this.addReactorFlag(32);
                }
                this.mEDocumentCreated = (DocumentCollectionEventHandler)Delegate.Combine(this.mEDocumentCreated, value);
            }
            remove
            {
                this.mEDocumentCreated = (DocumentCollectionEventHandler)Delegate.Remove(this.mEDocumentCreated, value);
                if (this.mEDocumentCreated == null)
                {
                    this.removeReactorFlag(32);
                }
            }
        }

        public event DocumentCollectionEventHandler DocumentCreateStarted
        {
            add
            {
                if (this.mEDocumentCreateStarted == null)
                {
                    this.addReactorFlag(16);
                }
                this.mEDocumentCreateStarted = (DocumentCollectionEventHandler)Delegate.Combine(this.mEDocumentCreateStarted, value);
            }
            remove
            {
                this.mEDocumentCreateStarted = (DocumentCollectionEventHandler)Delegate.Remove(this.mEDocumentCreateStarted, value);
                if (this.mEDocumentCreateStarted == null)
                {
                    this.removeReactorFlag(16);
                }
            }
        }

        public event DocumentCollectionEventHandler DocumentCreationCanceled
        {
            add
            {
                if (this.mDocumentCreationCanceled == null)
                {
                    this.addReactorFlag(128);
                }
                this.mDocumentCreationCanceled = (DocumentCollectionEventHandler)Delegate.Combine(this.mDocumentCreationCanceled, value);
            }
            remove
            {
                this.mDocumentCreationCanceled = (DocumentCollectionEventHandler)Delegate.Remove(this.mDocumentCreationCanceled, value);
                if (this.mDocumentCreationCanceled == null)
                {
                    this.removeReactorFlag(128);
                }
            }
        }

        public event DocumentDestroyedEventHandler DocumentDestroyed
        {
            add
            {
                if (this.mDocumentDestroyed == null)
                {
                    this.addReactorFlag(8);
                }
                this.mDocumentDestroyed = (DocumentDestroyedEventHandler)Delegate.Combine(this.mDocumentDestroyed, value);
            }
            remove
            {
                this.mDocumentDestroyed = (DocumentDestroyedEventHandler)Delegate.Remove(this.mDocumentDestroyed, value);
                if (this.mDocumentDestroyed == null)
                {
                    this.removeReactorFlag(8);
                }
            }
        }

        public event DocumentLockModeChangedEventHandler DocumentLockModeChanged
        {
            add
            {
                if (this.mEDocumentLockModeChanged == null)
                {
                    this.addReactorFlag(1);
                }
                this.mEDocumentLockModeChanged = (DocumentLockModeChangedEventHandler)Delegate.Combine(this.mEDocumentLockModeChanged, value);
            }
            remove
            {
                this.mEDocumentLockModeChanged = (DocumentLockModeChangedEventHandler)Delegate.Remove(this.mEDocumentLockModeChanged, value);
                if (this.mEDocumentLockModeChanged == null)
                {
                    this.removeReactorFlag(1);
                }
            }
        }

        public event DocumentLockModeChangeVetoedEventHandler DocumentLockModeChangeVetoed
        {
            add
            {
                if (this.mEDocumentLockModeChangeVetoed == null)
                {
                    this.addReactorFlag(4);
                }
                this.mEDocumentLockModeChangeVetoed = (DocumentLockModeChangeVetoedEventHandler)Delegate.Combine(this.mEDocumentLockModeChangeVetoed, value);
            }
            remove
            {
                this.mEDocumentLockModeChangeVetoed = (DocumentLockModeChangeVetoedEventHandler)Delegate.Remove(this.mEDocumentLockModeChangeVetoed, value);
                if (this.mEDocumentLockModeChangeVetoed == null)
                {
                    this.removeReactorFlag(4);
                }
            }
        }

        public event DocumentLockModeWillChangeEventHandler DocumentLockModeWillChange
        {
            add
            {
                if (this.mDocumentLockModeWillChange == null)
                {
                    this.addReactorFlag(2);
                }
                this.mDocumentLockModeWillChange = (DocumentLockModeWillChangeEventHandler)Delegate.Combine(this.mDocumentLockModeWillChange, value);
            }
            remove
            {
                this.mDocumentLockModeWillChange = (DocumentLockModeWillChangeEventHandler)Delegate.Remove(this.mDocumentLockModeWillChange, value);
                if (this.mDocumentLockModeWillChange == null)
                {
                    this.removeReactorFlag(2);
                }
            }
        }

        public event DocumentCollectionEventHandler DocumentToBeActivated
        {
            add
            {
                if (this.mEDocumentToBeActivated == null)
                {
                    this.addReactorFlag(512);
                }
                this.mEDocumentToBeActivated = (DocumentCollectionEventHandler)Delegate.Combine(this.mEDocumentToBeActivated, value);
            }
            remove
            {
                this.mEDocumentToBeActivated = (DocumentCollectionEventHandler)Delegate.Remove(this.mEDocumentToBeActivated, value);
                if (this.mEDocumentToBeActivated == null)
                {
                    this.removeReactorFlag(512);
                }
            }
        }

        public event DocumentCollectionEventHandler DocumentToBeDeactivated
        {
            add
            {
                if (this.mEDocumentToBeDeactivated == null)
                {
                    this.addReactorFlag(1024);
                }
                this.mEDocumentToBeDeactivated = (DocumentCollectionEventHandler)Delegate.Combine(this.mEDocumentToBeDeactivated, value);
            }
            remove
            {
                this.mEDocumentToBeDeactivated = (DocumentCollectionEventHandler)Delegate.Remove(this.mEDocumentToBeDeactivated, value);
                if (this.mEDocumentToBeDeactivated == null)
                {
                    this.removeReactorFlag(1024);
                }
            }
        }

        public event DocumentCollectionEventHandler DocumentToBeDestroyed
        {
            add
            {
                if (this.mEDocumentToBeDestroyed == null)
                {
                    this.addReactorFlag(64);
                }
                this.mEDocumentToBeDestroyed = (DocumentCollectionEventHandler)Delegate.Combine(this.mEDocumentToBeDestroyed, value);
            }
            remove
            {
                this.mEDocumentToBeDestroyed = (DocumentCollectionEventHandler)Delegate.Remove(this.mEDocumentToBeDestroyed, value);
                if (this.mEDocumentToBeDestroyed == null)
                {
                    this.removeReactorFlag(64);
                }
            }
        }

        internal DocumentCollection()
        {
        }

        /// <summary>
        /// One wrapper per native document, keyed by its pointer.
        /// </summary>
        private System.Collections.Generic.Dictionary<IntPtr, Document> mDocuments = new System.Collections.Generic.Dictionary<IntPtr, Document>();

        /// <summary>
        /// Returns the wrapper registered for this native pointer. When none was added it returns
        /// null, because TryGetValue leaves the out value at its default.
        /// </summary>
        internal unsafe Document LookupDocument(ZcApDocument* doc)
        {
            Document docNET;
            this.mDocuments.TryGetValue((IntPtr)doc, out docNET);
            return docNET;
        }

        internal unsafe void AddDocument(ZcApDocument* doc, Document docNET)
        {
            // Uses indexer assignment, so registering the same pointer a second time replaces the
            // earlier wrapper instead of throwing.
            this.mDocuments[(IntPtr)doc] = docNET;
        }

        /// <summary>
        /// The reactor is built on the first subscription to any event and then shared; it
        /// forwards only the notifications whose bits are set.
        /// </summary>
        private unsafe void addReactorFlag(int flag)
        {
            // The native block is allocated by size alone. Initialize, given this collection,
            // returns the pointer that is kept from then on, and every later call reuses it.
            if (null == this.mDocumentEventReactor)
            {
                CDocCollReactorImpl* pReactorImpl = (CDocCollReactorImpl*)NativeMethods.@new((ulong)sizeof(CDocCollReactorImpl));
                this.mDocumentEventReactor = pReactorImpl->Initialize(this);
            }
            // Bits accumulate, so the reactor holds the union of the bits of all events that
            // currently have subscribers.
            this.mDocumentEventReactor->addFlag(flag);
        }

        private unsafe void removeReactorFlag(int flag)
        {
            // There is nothing to clear if no event ever had a subscriber. The reactor itself
            // stays allocated after its last bit is cleared, and a later subscription reuses it.
            if (null != this.mDocumentEventReactor)
            {
                this.mDocumentEventReactor->removeFlag(flag);
            }
        }

        public unsafe int Count
        {
            get
            {
                // The count comes from the native manager, not from the number of wrappers held in
                // mDocuments.
                return Module1.zcDocManagerPtr()->documentCount();
            }
        }

        /// <summary>
        /// The document of the active MDI window; null when no document is open. Setting it
        /// activates that document's window.
        /// </summary>
        public unsafe Document MdiActiveDocument
        {
            get
            {
                ZcApDocument* doc = Module1.zcDocManagerPtr()->mdiActiveDocument();
                if (null == doc)
                {
                    return null;
                }
                // Document.Create is called for the native pointer on every read of this property.
                return Document.Create(doc);
            }
            set
            {
                // The native document is obtained from value through GetImpObj, and the manager's
                // returned status is passed to Interop.Check.
                Interop.Check(Module1.zcDocManagerPtr()->activateDocument(value.GetImpObj()));
            }
        }

        /// <summary>
        /// The document whose context is current; it differs from MdiActiveDocument only while the
        /// host switches documents.
        /// </summary>
        public unsafe Document CurrentDocument
        {
            get
            {
                // This asks the manager for its current document, which is a separate query from
                // mdiActiveDocument.
                ZcApDocument* doc = Module1.zcDocManagerPtr()->curDocument();
                if (null == doc)
                {
                    return null;
                }
                return Document.Create(doc);
            }
        }

        /// <summary>
        /// Starts a new drawing from the template (none when null or empty) in a new document,
        /// which becomes the active one.
        /// </summary>
        public unsafe Document Add(string templateFileName)
        {
            // The result is read back from MdiActiveDocument after the native call. It is
            // therefore whichever document is active once appContextNewDocument has returned and
            // its status has passed Interop.Check.
            Interop.Check(Module1.zcDocManagerPtr()->appContextNewDocument(templateFileName));
            return this.MdiActiveDocument;
        }

        /// <summary>
        /// While false, no other document can be made active; changing it raises
        /// DocumentActivationChanged.
        /// </summary>
        public unsafe bool DocumentActivationEnabled
        {
            get
            {
                return Module1.zcDocManagerPtr()->isDocumentActivationEnabled();
            }
            set
            {
                // True and false map to two separate native calls, one to enable and one to
                // disable, rather than to a single setter.
                if (value)
                {
                    Module1.zcDocManagerPtr()->enableDocumentActivation();
                }
                else
                {
                    Module1.zcDocManagerPtr()->disableDocumentActivation();
                }
            }
        }

        /// <summary>
        /// The host calls this with the GCHandle of the MyCallbackData it was given.
        /// </summary>
        [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void ApplicationContextProc(IntPtr pData);

        /// <summary>
        /// The delegate is kept in a static field so that it, and the native function pointer
        /// marshalled from it, stays alive for as long as native code may call it.
        /// </summary>
        private static readonly ApplicationContextProc s_applicationContextProc = new ApplicationContextProc(ApplicationContextCallback);

        /// <summary>
        /// Runs the callback with the data in the application context: at once when no command
        /// runs, else when the host is back at its command prompt. An exception from the callback
        /// goes to the unhandled exception filter.
        /// </summary>
        public unsafe void ExecuteInApplicationContext(ExecuteInApplicationContextCallback callback, object data)
        {
            // A normal GCHandle keeps the MyCallbackData reachable while native code holds only
            // its IntPtr. The two-argument constructor leaves its result field null.
            System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.Alloc(new MyCallbackData(callback, data));
            try
            {
                // When this succeeds, ownership of the handle passes to
                // ApplicationContextCallback, which frees it when it runs.
                Interop.Check(Module1.zcDocManagerPtr()->executeInApplicationContext(s_applicationContextProc, System.Runtime.InteropServices.GCHandle.ToIntPtr(handle).ToPointer()));
            }
            catch
            {
                // If the native call or Interop.Check throws, the handle is freed here and the
                // same exception is rethrown to the caller.
                handle.Free();
                throw;
            }
        }

        private static void ApplicationContextCallback(IntPtr pData)
        {
            // Turns the pointer that ExecuteInApplicationContext passed to native code back into
            // its handle and then into the MyCallbackData.
            System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(pData);
            MyCallbackData cbData = (MyCallbackData)handle.Target;
            // The handle is freed before the user callback runs, so it is released even when that
            // callback throws.
            handle.Free();
            try
            {
                ((ExecuteInApplicationContextCallback)cbData.callback)(cbData.userData);
            }
            catch (System.Exception exception1)
            {
                // Any exception from the callback is caught and handed to
                // UnhandledExceptionFilter, so none propagates back out to the native caller of
                // this function.
                UnhandledExceptionFilter.CerOrShowExceptionDialog(exception1);
            }
        }

        /// <summary>
        /// Opens the drawing in a new document, which becomes the active one.
        /// </summary>
        public unsafe Document Open(string fileName, bool forReadOnly, string password)
        {
            // As in Add, the returned document is whatever MdiActiveDocument reports after the
            // native open has succeeded.
            Interop.Check(Module1.zcDocManagerPtr()->appContextOpenDocument(fileName, forReadOnly, password));
            return this.MdiActiveDocument;
        }

          internal void FireDocumentActivated(DocumentCollectionEventArgs e)
        {
            if (this.mEDocumentActivated != null)
            {
                // The event is raised synchronously on the calling thread, with this collection as
                // sender. Every Fire method below follows the same pattern for its own event.
                this.mEDocumentActivated(this, e);
            }
        }

          internal void FireDocumentActivationChanged(DocumentActivationChangedEventArgs e)
        {
            if (this.mEDocumentActivationChanged != null)
            {
                this.mEDocumentActivationChanged(this, e);
            }
        }

          internal void FireDocumentBecameCurrent(DocumentCollectionEventArgs e)
        {
            if (this.mEDocumentBecameCurrent != null)
            {
                this.mEDocumentBecameCurrent(this, e);
            }
        }

          internal void FireDocumentCreated(DocumentCollectionEventArgs e)
        {
            if (this.mEDocumentCreated != null)
            {
                this.mEDocumentCreated(this, e);
            }
        }

          internal void FireDocumentCreateStarted(DocumentCollectionEventArgs e)
        {
            if (this.mEDocumentCreateStarted != null)
            {
                this.mEDocumentCreateStarted(this, e);
            }
        }

          internal void FireDocumentCreationCanceled(DocumentCollectionEventArgs e)
        {
            if (this.mDocumentCreationCanceled != null)
            {
                this.mDocumentCreationCanceled(this, e);
            }
        }

          internal void FireDocumentDestroyed(DocumentDestroyedEventArgs e)
        {
            if (this.mDocumentDestroyed != null)
            {
                this.mDocumentDestroyed(this, e);
            }
        }

          internal void FireDocumentLockModeChanged(DocumentLockModeChangedEventArgs e)
        {
            if (this.mEDocumentLockModeChanged != null)
            {
                this.mEDocumentLockModeChanged(this, e);
            }
        }

          internal void FireDocumentLockModeChangeVetoed(DocumentLockModeChangeVetoedEventArgs e)
        {
            if (this.mEDocumentLockModeChangeVetoed != null)
            {
                this.mEDocumentLockModeChangeVetoed(this, e);
            }
        }

          internal void FireDocumentLockModeWillChange(DocumentLockModeWillChangeEventArgs e)
        {
            if (this.mDocumentLockModeWillChange != null)
            {
                this.mDocumentLockModeWillChange(this, e);
            }
        }

          internal void FireDocumentToBeActivated(DocumentCollectionEventArgs e)
        {
            if (this.mEDocumentToBeActivated != null)
            {
                this.mEDocumentToBeActivated(this, e);
            }
        }

          internal void FireDocumentToBeDeactivated(DocumentCollectionEventArgs e)
        {
            if (this.mEDocumentToBeDeactivated != null)
            {
                this.mEDocumentToBeDeactivated(this, e);
            }
        }

          internal void FireDocumentToBeDestroyed(DocumentCollectionEventArgs e)
        {
            if (this.mEDocumentToBeDestroyed != null)
            {
                this.mEDocumentToBeDestroyed(this, e);
            }
        }

        public void CopyTo(Document[] array, int index)
        {
            ((ICollection) this).CopyTo(array, index);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            // The space needed is the live Count plus the start offset. With 3 documents and index
            // 2, the array must have at least 5 elements, otherwise an ArgumentOutOfRangeException
            // naming index is thrown.
            int num1 = this.Count + index;
            if (array.Length < num1)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            // Documents are copied in iterator order. The length check used Count as it was read
            // before enumeration began.
            IEnumerator enumerator1 = this.GetEnumerator();
            if (enumerator1.MoveNext())
            {
                do
                {
                    // Array.SetValue throws if the array's element type cannot hold the item being
                    // stored.
                    array.SetValue(enumerator1.Current, index++);
                }
                while (enumerator1.MoveNext());
            }
        }

        private void OnDocumentToBeDestroyed(object sender, DocumentCollectionEventArgs e)
        {
        }

        public IEnumerator GetEnumerator()
        {
            // Each call returns a fresh DocumentIterator, so separate foreach loops never share a
            // position.
            return new DocumentIterator();
        }

        public Document Open(string fileName, bool forReadOnly)
        {
            bool flag1 = forReadOnly;
            try
            {
                // Any exception from opening is handed to RibbonUpdataEngine.NetExceptionProcess,
                // and this overload then returns null. Callers must therefore check for null,
                // unlike with the three-argument form, which lets exceptions escape.
                return this.Open(fileName, flag1, null);
            }
            catch (System.Exception exception1)
            {
                RibbonUpdataEngine.NetExceptionProcess(exception1);
            }
            return null;
        }

        public Document Open(string fileName)
        {
            // Opens the file read-only with no password, and does not catch exceptions.
            return this.Open(fileName, true, null);
        }

        bool ICollection.IsSynchronized
        {
            get
            {
                // The collection is not synchronized. Callers that need a lock use SyncRoot, which
                // is this collection itself.
                return false;
            }
        }

        object ICollection.SyncRoot
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// An awaitable written by hand. GetAwaiter returns the object itself, IsCompleted reads
        /// m_completed, OnCompleted stores the continuation, and Callback marks completion and runs
        /// that continuation.
        /// </summary>
        public sealed class ExecutionResult : INotifyCompletion
        {
            /// <summary>
            /// Holds only one continuation; a second call to OnCompleted replaces the first.
            /// </summary>
            private Action m_continuation;

            private bool m_completed;

            internal ExecutionResult()
            {
                this.m_completed = false;
            }

            internal static void Callback(object result)
            {
                ((ExecutionResult) result).Callback();
            }

            internal void Callback()
            {
                try
                {
                    // Completion is recorded before the continuation runs, so the continuation
                    // sees IsCompleted as true. If no continuation has been stored yet, only the
                    // flag changes.
                    this.m_completed = true;
                    if (null != this.m_continuation)
                    {
                        this.m_continuation();
                    }
                }
                catch (System.Exception exception1)
                {
                    // As with ApplicationContextCallback, exceptions from the continuation go to
                    // the unhandled exception filter instead of propagating.
                    UnhandledExceptionFilter.CerOrShowExceptionDialog(exception1);
                }
            }

            /// <summary>
            /// The signature fits Task.ContinueWith with a state object, and state must be the
            /// ExecutionResult. Callback is not invoked inline; it is posted to the
            /// SynchronizationContext.Current of the thread that runs this method.
            /// </summary>
            internal static void Continuation(System.Threading.Tasks.Task task, object state)
            {
                System.Threading.SendOrPostCallback cb1 =     new System.Threading.SendOrPostCallback(ExecutionResult.Callback);
                System.Threading.SynchronizationContext.Current.Post(cb1, state);
            }

            public ExecutionResult GetAwaiter()
            {
                return this;
            }

            /// <summary>
            /// Returns no value and rethrows no stored exception, so an await on this object yields
            /// nothing.
            /// </summary>
            public void GetResult()
            {
            }

            public void OnCompleted(Action continuation)
            {
                this.m_continuation = continuation;
            }

            public bool IsCompleted
            {
                get
                {
                    return this.m_completed;
                }
            }
        }
    }
}
/// <summary>
/// Payload passed to native code through a GCHandle. Its callback field holds either an
/// ExecuteInApplicationContextCallback or a Func returning a Task, and ApplicationContextCallback
/// casts it back to the former.
/// </summary>
internal class MyCallbackData
{
    public object callback;
    public object userData;
    /// <summary>
    /// Set only by the Func constructor; it is null for the synchronous callback form.
    /// </summary>
    public EvnoTec.ZaldeLix.ApplicationServices.DocumentCollection.ExecutionResult result;

    public MyCallbackData(System.Func<object, System.Threading.Tasks.Task> callback, object data, EvnoTec.ZaldeLix.ApplicationServices.DocumentCollection.ExecutionResult res)
    {
        this.callback = callback;
        this.userData = data;
        this.result = res;
    }

    public MyCallbackData(EvnoTec.ZaldeLix.ApplicationServices.ExecuteInApplicationContextCallback callback, object data)
    {
        this.callback = callback;
        this.userData = data;
        this.result = null;
    }
}
