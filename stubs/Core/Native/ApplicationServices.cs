// Stand-ins for the native structs of the host's application services (documents, document manager,
// command table) and for the layer's native reactor classes, which forward the host's notifications
// to the layer's Fire*/raise_* methods for the events that have handlers (their flag bits).
using System;
using EvnoTec.ZaldeLix.ApplicationServices;
using CoreApplication = EvnoTec.ZaldeLix.ApplicationServices.Core.Application;

public struct HWND__ { }
public struct HICON__ { }
public struct ZcEdUIContext { }

public unsafe struct ZcApDocument
{
    private IntPtr m_state;

    private HostDocument Host { get { return (HostDocument)NativeHeap.State(m_state); } }

    public bool isNamedDrawing() { return Host.IsNamed; }
    public string fileName() { return Host.FileName; }
    /// <summary>
    /// includeMyLocks is ignored in this stub, which gives the document's one stored mode, where
    /// the native call leaves out the caller's own locks when it is false.
    /// </summary>
    public int lockMode(bool includeMyLocks) { return Host.LockMode; }
    /// <summary>
    /// A drawing opened read-only becomes writable, and back; before it becomes read-only, a
    /// modified drawing (DBMOD) is saved when the user says so to the prompt.
    /// </summary>
    public void upgradeDocOpen() { Host.ReadOnly = false; }
    public void downgradeDocOpen(bool promptForSave)
    {
        if (promptForSave && Host.Database.Dbmod != 0)
        {
            HostCommandLine.Write("\nSave changes to " + Host.FileName + "? [Yes/No] <Yes>: ");
            string answer = HostCommandLine.ReadLine == null ? null : HostCommandLine.ReadLine();
            if (answer != null && "YES".StartsWith(answer.Trim().ToUpperInvariant()))
            {
                HostDocumentManager.Instance.Save(Host, null);
            }
        }
        Host.ReadOnly = true;
    }
    /// <summary>
    /// Keeps the document's DBMOD value, which popDbmod puts back.
    /// </summary>
    public void pushDbmod()
    {
        Host.DbmodStack.Push(Host.Database.Dbmod);
    }

    public void popDbmod()
    {
        if (Host.DbmodStack.Count > 0)
        {
            Host.Database.Dbmod = Host.DbmodStack.Pop();
        }
    }
    public EvnoTec.ZaldeLix.DatabaseServices.Database database() { return Host.Database; }
    public ZcTransactionManager* transactionManager() { return Host.TransactionManager; }
}

public unsafe struct ZcApDocManager
{
    private IntPtr m_state;

    private HostDocumentManager Host { get { return (HostDocumentManager)NativeHeap.State(m_state); } }

    public int documentCount() { return Host.Documents.Count; }

    public ZcApDocument* mdiActiveDocument()
    {
        return Host.Active == null ? null : Host.Active.Native;
    }

    /// <summary>
    /// Always the active document in this stub, where the native current document is the one whose
    /// context the code runs in and can differ from the active one.
    /// </summary>
    public ZcApDocument* curDocument()
    {
        return mdiActiveDocument();
    }

    public int activateDocument(ZcApDocument* doc)
    {
        HostDocument document = HostDocument.From(doc);
        if (document.IsClosed || (!Host.ActivationEnabled && document != Host.Active))
        {
            return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput;
        }
        Host.Activate(document);
        return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK;
    }

    /// <summary>
    /// The password is ignored in this stub, where the native call uses it to open a drawing that
    /// is protected by one.
    /// </summary>
    public int appContextOpenDocument(string fileName, bool readOnly, string password)
    {
        HostDocument document = Host.Open(fileName);
        if (document == null)
        {
            return (int)(System.IO.File.Exists(fileName) ? EvnoTec.ZaldeLix.Runtime.ErrorStatus.UnableToParseFile : EvnoTec.ZaldeLix.Runtime.ErrorStatus.FileNotFound);
        }
        document.ReadOnly = readOnly;
        return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK;
    }

    /// <summary>
    /// A new drawing from the template; FileNotFound when the template does not exist,
    /// UnableToParseFile when it is no drawing.
    /// </summary>
    public int appContextNewDocument(string templateName)
    {
        if (Host.New(templateName) == null)
        {
            return (int)(System.IO.File.Exists(templateName) ? EvnoTec.ZaldeLix.Runtime.ErrorStatus.UnableToParseFile : EvnoTec.ZaldeLix.Runtime.ErrorStatus.FileNotFound);
        }
        return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK;
    }

    /// <summary>
    /// Closes the document, first saving it to the file named (or its own file) unless discarded.
    /// </summary>
    public int closeDocument(ZcApDocument* doc, bool discard, string fileName)
    {
        HostDocument document = HostDocument.From(doc);
        if (document.IsClosed)
        {
            return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput;
        }
        if (!discard)
        {
            Host.Save(document, fileName);
        }
        Host.Close(document);
        return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK;
    }

    public bool isDocumentActivationEnabled() { return Host.ActivationEnabled; }
    public void enableDocumentActivation() { Host.ActivationEnabled = true; }
    public void disableDocumentActivation() { Host.ActivationEnabled = false; }

    /// <summary>
    /// Calls the function with the data in the application context: at once when no command runs,
    /// else once the host is back at its command prompt.
    /// </summary>
    public int executeInApplicationContext(Delegate procAddr, void* pData)
    {
        IntPtr data = (IntPtr)pData;
        HostApplication.ExecuteInApplicationContext(() => procAddr.DynamicInvoke(data));
        return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK;
    }

    /// <summary>
    /// Locks are nested: each lock keeps the mode it replaced, and unlocking gives it back. A lock
    /// that a handler vetoes fails with LockViolation. A lock taken outside any command is a
    /// modeless operation on the document, which ends when its last lock is given back.
    /// </summary>
    public int lockDocument(ZcApDocument* doc, int lockMode, string globalCommandName, string localCommandName, bool prompt)
    {
        HostDocument document = HostDocument.From(doc);
        int previous = document.LockMode;
        bool modeless = !HostCommandLine.CommandActive && document.LockStack.Count == 0;
        if (modeless)
        {
            document.ModelessContext = globalCommandName ?? "";
            document.OnModelessOperationWillStart(document.ModelessContext);
        }
        if (!Host.ChangeLockMode(document, lockMode, globalCommandName, true))
        {
            if (modeless)
            {
                document.OnModelessOperationEnded(document.ModelessContext);
            }
            return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.LockViolation;
        }
        document.LockStack.Push(previous);
        return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK;
    }

    public int unlockDocument(ZcApDocument* doc)
    {
        HostDocument document = HostDocument.From(doc);
        if (document.LockStack.Count == 0)
        {
            return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.NotApplicable;
        }
        Host.ChangeLockMode(document, document.LockStack.Pop(), null, false);
        if (document.LockStack.Count == 0 && document.ModelessContext != null)
        {
            string context = document.ModelessContext;
            document.ModelessContext = null;
            document.OnModelessOperationEnded(context);
        }
        return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK;
    }

    public ZcApDocumentIterator* newZcApDocumentIterator()
    {
        return (ZcApDocumentIterator*)NativeHeap.Alloc(new HostDocumentIterator(Host.Documents), (ulong)sizeof(ZcApDocumentIterator));
    }
}

/// <summary>
/// The state of a document iterator: a snapshot of the documents and a position in it.
/// </summary>
internal sealed class HostDocumentIterator
{
    public HostDocument[] Documents;
    public int Position;

    public HostDocumentIterator(System.Collections.Generic.IList<HostDocument> documents)
    {
        Documents = new HostDocument[documents.Count];
        documents.CopyTo(Documents, 0);
    }
}

public unsafe struct ZcApDocumentIterator
{
    private IntPtr m_state;

    private HostDocumentIterator Host { get { return (HostDocumentIterator)NativeHeap.State(m_state); } }

    public bool done() { return Host.Position >= Host.Documents.Length; }
    public void step() { Host.Position++; }
    public ZcApDocument* document() { return Host.Documents[Host.Position].Native; }
}

public unsafe struct ZcEdCommandStack
{
    private IntPtr m_state;

    private HostCommandTable Host { get { return (HostCommandTable)NativeHeap.State(m_state); } }

    public int addCommand(string groupName, string globalName, string localName, int flags, Delegate handler)
    {
        HostCommandTable.Command command = new HostCommandTable.Command();
        command.GroupName = groupName;
        command.GlobalName = globalName;
        command.LocalName = localName;
        command.Flags = flags;
        command.Handler = handler;
        Host.Add(command);
        return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK;
    }

    /// <summary>
    /// groupName is ignored in this stub, so the command goes by its global name from whatever
    /// group holds it, where the native call removes it only from the named group.
    /// </summary>
    public int removeCmd(string groupName, string globalName)
    {
        return (int)(Host.Remove(globalName) ? EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK : EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput);
    }

    public void commandFailed(string globalName)
    {
        Host.CommandFailed = true;
    }
}

/// <summary>
/// The state every reactor keeps: the flag bits of the events that have handlers.
/// </summary>
internal class HostReactor
{
    public int Flags;

    public bool Has(int flag)
    {
        return (Flags & flag) != 0;
    }

    /// <summary>
    /// Runs a forwarding callback as the native reactor does: an exception from a managed handler
    /// never reaches the host, it goes to the layer's unhandled exception filter.
    /// </summary>
    public static void Forward(Action callback)
    {
        try
        {
            callback();
        }
        catch (Exception e)
        {
            EvnoTec.ZaldeLix.Runtime.UnhandledExceptionFilter.CerOrShowExceptionDialog(e);
        }
    }
}

/// <summary>
/// The document manager's reactor: forwards to the DocumentCollection's Fire* methods.
/// </summary>
internal sealed class HostDocCollReactor : HostReactor
{
    public unsafe HostDocCollReactor(DocumentCollection owner)
    {
        HostDocumentManager manager = HostDocumentManager.Instance;
        manager.DocumentCreateStarted += d => { if (Has(16)) Forward(() => owner.FireDocumentCreateStarted(new DocumentCollectionEventArgs(Document.Create(d.Native)))); };
        manager.DocumentCreationCanceled += d => { if (Has(128)) Forward(() => owner.FireDocumentCreationCanceled(new DocumentCollectionEventArgs(Document.Create(d.Native)))); };
        manager.DocumentCreated += d => { if (Has(32)) Forward(() => owner.FireDocumentCreated(new DocumentCollectionEventArgs(Document.Create(d.Native)))); };
        manager.DocumentToBeDestroyed += d => { if (Has(64)) Forward(() => owner.FireDocumentToBeDestroyed(new DocumentCollectionEventArgs(Document.Create(d.Native)))); };
        manager.DocumentDestroyed += n => { if (Has(8)) Forward(() => owner.FireDocumentDestroyed(new DocumentDestroyedEventArgs(n))); };
        manager.DocumentToBeDeactivated += d => { if (Has(1024)) Forward(() => owner.FireDocumentToBeDeactivated(new DocumentCollectionEventArgs(Document.Create(d.Native)))); };
        manager.DocumentToBeActivated += d => { if (Has(512)) Forward(() => owner.FireDocumentToBeActivated(new DocumentCollectionEventArgs(Document.Create(d.Native)))); };
        manager.DocumentActivated += d => { if (Has(4096)) Forward(() => owner.FireDocumentActivated(new DocumentCollectionEventArgs(Document.Create(d.Native)))); };
        manager.DocumentBecameCurrent += d => { if (Has(256)) Forward(() => owner.FireDocumentBecameCurrent(new DocumentCollectionEventArgs(Document.Create(d.Native)))); };
        manager.DocumentActivationChanged += v => { if (Has(2048)) Forward(() => owner.FireDocumentActivationChanged(new DocumentActivationChangedEventArgs(v))); };
        manager.DocumentLockModeWillChange += (d, myCurrent, myNew, current, name) => { if (Has(2)) Forward(() => owner.FireDocumentLockModeWillChange(new DocumentLockModeWillChangeEventArgs((DocumentLockMode)myCurrent, (DocumentLockMode)myNew, (DocumentLockMode)current, Document.Create(d.Native), name))); };
        manager.DocumentLockModeChanged += (d, myCurrent, myNew, current, name) =>
        {
            DocumentLockModeChangedEventArgs args = new DocumentLockModeChangedEventArgs((DocumentLockMode)myCurrent, (DocumentLockMode)myNew, (DocumentLockMode)current, Document.Create(d.Native), name);
            if (Has(1)) Forward(() => owner.FireDocumentLockModeChanged(args));
            return args.IsVetoed;
        };
        manager.DocumentLockModeChangeVetoed += (d, name) => { if (Has(4)) Forward(() => owner.FireDocumentLockModeChangeVetoed(new DocumentLockModeChangeVetoedEventArgs(name, Document.Create(d.Native)))); };
    }
}

public unsafe struct CDocCollReactorImpl
{
    private IntPtr m_state;

    private HostReactor Host { get { return (HostReactor)NativeHeap.State(m_state); } }

    public CDocCollReactorImpl* Initialize(DocumentCollection owner)
    {
        fixed (CDocCollReactorImpl* self = &this)
        {
            NativeHeap.Construct(self, new HostDocCollReactor(owner));
            return self;
        }
    }

    public void addFlag(int flag) { Host.Flags |= flag; }
    public void removeFlag(int flag) { Host.Flags &= ~flag; }
}

/// <summary>
/// A document's editor reactor: forwards the command notifications to the Document's Fire* methods.
/// </summary>
internal sealed class HostEditorReactor : HostReactor
{
    public unsafe HostEditorReactor(Document owner)
    {
        HostDocument document = HostDocument.From(owner.GetImpObj());
        document.UnknownCommand += n => { if (Has(0x0001)) Forward(() => owner.FireUnknownCommand(new UnknownCommandEventArgs(n))); };
        document.CommandWillStart += n => { if (Has(0x0002)) Forward(() => owner.FireCommandWillStart(new CommandEventArgs(n))); };
        document.CommandEnded += n => { if (Has(0x0004)) Forward(() => owner.FireCommandEnded(new CommandEventArgs(n))); };
        document.CommandCancelled += n => { if (Has(0x0008)) Forward(() => owner.FireCommandCancelled(new CommandEventArgs(n))); };
        document.CommandFailed += n => { if (Has(0x0010)) Forward(() => owner.FireCommandFailed(new CommandEventArgs(n))); };
        document.LispWillStart += l => { if (Has(0x0020)) Forward(() => owner.FireLispWillStart(new LispWillStartEventArgs(l))); };
        document.LispEnded += () => { if (Has(0x0040)) Forward(() => owner.FireLispEnded(EventArgs.Empty)); };
        document.LispCancelled += () => { if (Has(0x0080)) Forward(() => owner.FireLispCancelled(EventArgs.Empty)); };
        document.BeginDocumentClose += () =>
        {
            DocumentBeginCloseEventArgs args = new DocumentBeginCloseEventArgs();
            if (Has(0x0100)) Forward(() => owner.FireBeginDocumentClose(args));
            return args.IsVetoed;
        };
        document.CloseAborted += () => { if (Has(0x0200)) Forward(() => owner.FireCloseAborted(EventArgs.Empty)); };
        document.CloseWillStart += () => { if (Has(0x0400)) Forward(() => owner.FireCloseWillStart(EventArgs.Empty)); };
        document.ImpliedSelectionChanged += () => { if (Has(0x0800)) Forward(() => owner.FireImpliedSelectionChanged(EventArgs.Empty)); };
        document.ViewChanged += () => { if (Has(0x1000)) Forward(() => owner.FireViewChanged(EventArgs.Empty)); };
        document.BeginDwgOpen += f => { if (Has(0x2000)) Forward(() => owner.FireBeginDwgOpen(new DrawingOpenEventArgs(owner, f))); };
        document.EndDwgOpen += f => { if (Has(0x4000)) Forward(() => owner.FireEndDwgOpen(new DrawingOpenEventArgs(owner, f))); };
    }
}

public unsafe struct CEditorReactorImpl
{
    private IntPtr m_state;

    private HostReactor Host { get { return (HostReactor)NativeHeap.State(m_state); } }

    public CEditorReactorImpl* Initialize(Document owner)
    {
        fixed (CEditorReactorImpl* self = &this)
        {
            NativeHeap.Construct(self, new HostEditorReactor(owner));
            return self;
        }
    }

    public void addFlag(int flag) { Host.Flags |= flag; }
    public void removeFlag(int flag) { Host.Flags &= ~flag; }
}

/// <summary>
/// A document's reactor for the layout and modeless-operation notifications.
/// </summary>
internal sealed class HostDocumentReactor : HostReactor
{
    public unsafe HostDocumentReactor(Document owner)
    {
        HostDocument document = HostDocument.From(owner.GetImpObj());
        document.LayoutSwitched += l => { if (Has(0x8000)) Forward(() => owner.FireLayoutSwitched(new LayoutSwitchedEventArgs(l))); };
        document.LayoutSwitching += (o, l) => { if (Has(0x10000)) Forward(() => owner.FireLayoutSwitching(new LayoutSwitchingEventArgs(o, l))); };
        document.ModelessOperationWillStart += c => { if (Has(0x20000)) Forward(() => owner.FireModelessOperationWillStart(new ModelessOperationEventArgs(c))); };
        document.ModelessOperationEnded += c => { if (Has(0x40000)) Forward(() => owner.FireModelessOperationEnded(new ModelessOperationEventArgs(c))); };
    }
}

public unsafe struct CDocumentReactorImpl
{
    private IntPtr m_state;

    private HostReactor Host { get { return (HostReactor)NativeHeap.State(m_state); } }

    public CDocumentReactorImpl* Initialize(Document owner)
    {
        fixed (CDocumentReactorImpl* self = &this)
        {
            NativeHeap.Construct(self, new HostDocumentReactor(owner));
            return self;
        }
    }

    public void addFlag(int flag) { Host.Flags |= flag; }
    public void removeFlag(int flag) { Host.Flags &= ~flag; }
}

/// <summary>
/// The application reactor: forwards the host's quit, close-all, double-click and system variable
/// notifications to Core.Application's raise_*.
/// </summary>
internal sealed class HostApplicationReactor : HostReactor
{
    public HostApplicationReactor()
    {
        HostApplication.BeginQuit += () =>
        {
            BeginQuitEventArgs args = new BeginQuitEventArgs();
            if (Has(4)) Forward(() => CoreApplication.raise_BeginQuit(null, args));
            return args.IsVetoed;
        };
        HostApplication.QuitWillStart += () => { if (Has(8)) Forward(() => CoreApplication.raise_QuitWillStart(null, EventArgs.Empty)); };
        HostApplication.QuitAborted += () => { if (Has(16)) Forward(() => CoreApplication.raise_QuitAborted(null, EventArgs.Empty)); };
        HostApplication.BeginCloseAll += () =>
        {
            BeginCloseAllEventArgs args = new BeginCloseAllEventArgs();
            if (Has(64)) Forward(() => CoreApplication.raise_BeginCloseAll(null, args));
            return args.IsVetoed;
        };
        HostApplication.BeginDoubleClick += p => { if (Has(32)) Forward(() => CoreApplication.raise_BeginDoubleClick(null, new BeginDoubleClickEventArgs(p))); };
        HostSystemVariables.Changing += n => { if (Has(2)) Forward(() => CoreApplication.raise_SystemVariableChanging(null, new SystemVariableChangingEventArgs(n))); };
        HostSystemVariables.Changed += (n, changed) => { if (Has(1)) Forward(() => CoreApplication.raise_SystemVariableChanged(null, new SystemVariableChangedEventArgs(n, changed))); };
    }
}

public unsafe struct CApplicationReactorImpl
{
    private IntPtr m_state;

    private HostReactor Host { get { return (HostReactor)NativeHeap.State(m_state); } }

    public CApplicationReactorImpl* Initialize()
    {
        fixed (CApplicationReactorImpl* self = &this)
        {
            NativeHeap.Construct(self, new HostApplicationReactor());
            return self;
        }
    }

    public void addFlag(int flag) { Host.Flags |= flag; }
    public void removeFlag(int flag) { Host.Flags &= ~flag; }
}

/// <summary>
/// The extraction reactor: forwards the host's data extraction notifications.
/// </summary>
internal sealed class HostExtractorReactor : HostReactor
{
    public HostExtractorReactor()
    {
        HostApplication.BeginExtraction += () => { if (Has(1)) Forward(() => CoreApplication.raise_BeginExtraction(null, new BeginExtractionEventArgs())); };
        HostApplication.EndExtraction += () => { if (Has(2)) Forward(() => CoreApplication.raise_EndExtraction(null, new EndExtractionEventArgs())); };
    }
}

public unsafe struct ExtractorReactorImpl
{
    private IntPtr m_state;

    private HostReactor Host { get { return (HostReactor)NativeHeap.State(m_state); } }

    public ExtractorReactorImpl* Initialize()
    {
        fixed (ExtractorReactorImpl* self = &this)
        {
            NativeHeap.Construct(self, new HostExtractorReactor());
            return self;
        }
    }

    public void addFlag(int flag) { Host.Flags |= flag; }
    public void removeFlag(int flag) { Host.Flags &= ~flag; }
}

/// <summary>
/// The profile manager's reactor: forwards the host's profile notifications to the
/// UserConfigurationManager's Fire* methods.
/// </summary>
internal sealed class HostProfileReactor : HostReactor
{
    public HostProfileReactor(UserConfigurationManager owner)
    {
        HostProfiles.CurrentProfileChanged += n => { if (Has(1)) Forward(() => owner.FireCurrentProfileChanged(new ProfileEventArgs(n))); };
        HostProfiles.CurrentProfileReset += n => { if (Has(2)) Forward(() => owner.FireCurrentProfileReset(new ProfileEventArgs(n))); };
        HostProfiles.CurrentProfileSaved += n => { if (Has(4)) Forward(() => owner.FireCurrentProfileSaved(new ProfileEventArgs(n))); };
        HostProfiles.CurrentProfileResetting += n => { if (Has(8)) Forward(() => owner.FireCurrentProfileResetting(new ProfileEventArgs(n))); };
        HostProfiles.CurrentProfileSaving += n => { if (Has(16)) Forward(() => owner.FireCurrentProfileSaving(new ProfileEventArgs(n))); };
        HostProfiles.CurrentProfileChanging += n => { if (Has(32)) Forward(() => owner.FireCurrentProfileChanging(new ProfileEventArgs(n))); };
        HostProfiles.ProfileReset += n => { if (Has(64)) Forward(() => owner.FireProfileReset(new ProfileEventArgs(n))); };
        HostProfiles.ProfileSaved += n => { if (Has(128)) Forward(() => owner.FireProfileSaved(new ProfileEventArgs(n))); };
        HostProfiles.ProfileSaving += n => { if (Has(256)) Forward(() => owner.FireProfileSaving(new ProfileEventArgs(n))); };
        HostProfiles.ProfileResetting += n => { if (Has(512)) Forward(() => owner.FireProfileResetting(new ProfileEventArgs(n))); };
    }
}

public unsafe struct CProfileMgrReactorImpl
{
    private IntPtr m_state;

    private HostReactor Host { get { return (HostReactor)NativeHeap.State(m_state); } }

    public CProfileMgrReactorImpl* Initialize(UserConfigurationManager owner)
    {
        fixed (CProfileMgrReactorImpl* self = &this)
        {
            NativeHeap.Construct(self, new HostProfileReactor(owner));
            return self;
        }
    }

    public void addFlag(int flag) { Host.Flags |= flag; }
    public void removeFlag(int flag) { Host.Flags &= ~flag; }
}
