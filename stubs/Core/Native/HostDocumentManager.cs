// Stand-in for the host CAD's document manager: the open documents, the active one, their locks,
// and the notifications the CAD raises when documents are created, activated, locked, closed and
// destroyed.
using System;
using System.Collections.Generic;
using System.IO;

internal sealed unsafe class HostDocumentManager
{
    private static HostDocumentManager s_instance;
    private readonly List<HostDocument> m_documents = new List<HostDocument>();
    private int m_untitled;

    private HostDocumentManager()
    {
        Native = (ZcApDocManager*)NativeHeap.Alloc(this, (ulong)sizeof(ZcApDocManager));
    }

    public static HostDocumentManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new HostDocumentManager();
            }
            return s_instance;
        }
    }

    public ZcApDocManager* Native { get; private set; }
    public IList<HostDocument> Documents { get { return m_documents; } }
    public HostDocument Active { get; private set; }

    public event Action<HostDocument> DocumentCreateStarted;
    public event Action<HostDocument> DocumentCreated;
    public event Action<HostDocument> DocumentCreationCanceled;
    public event Action<HostDocument> DocumentToBeDestroyed;
    public event Action<string> DocumentDestroyed;
    public event Action<HostDocument> DocumentToBeDeactivated;
    public event Action<HostDocument> DocumentToBeActivated;
    public event Action<HostDocument> DocumentActivated;
    public event Action<HostDocument> DocumentBecameCurrent;
    public event Action<bool> DocumentActivationChanged;

    /// <summary>
    /// A lock-mode change: the document, the requester's current and new modes, the document's
    /// current mode and the command name.
    /// </summary>
    public delegate void LockModeChange(HostDocument document, int myCurrentMode, int myNewMode, int currentMode, string globalCommandName);

    public event LockModeChange DocumentLockModeWillChange;

    /// <summary>
    /// Each handler returns true to veto the change.
    /// </summary>
    public event Func<HostDocument, int, int, int, string, bool> DocumentLockModeChanged;
    public event Action<HostDocument, string> DocumentLockModeChangeVetoed;

    /// <summary>
    /// A new, unnamed drawing; it becomes the active document.
    /// </summary>
    public HostDocument New()
    {
        return New(null);
    }

    /// <summary>
    /// A new, unnamed drawing started from the template drawing, if one is named, which it reads;
    /// null when the template does not exist or is no drawing (as Open).
    /// </summary>
    public HostDocument New(string templateFileName)
    {
        if (!string.IsNullOrEmpty(templateFileName) && !File.Exists(templateFileName))
        {
            return null;
        }
        m_untitled++;
        HostDocument document = Create(Path.Combine(Directory.GetCurrentDirectory(), "Drawing" + m_untitled + ".dwg"), false, string.IsNullOrEmpty(templateFileName) ? null : templateFileName);
        if (document != null)
        {
            document.TemplateFileName = templateFileName;
        }
        return document;
    }

    /// <summary>
    /// While document activation is disabled, no other document can be made active.
    /// </summary>
    public bool ActivationEnabled
    {
        get { return m_activationEnabled; }
        set
        {
            if (m_activationEnabled != value)
            {
                m_activationEnabled = value;
                DocumentActivationChanged?.Invoke(value);
            }
        }
    }

    private bool m_activationEnabled = true;

    /// <summary>
    /// Opens the drawing file in a new document, which becomes the active one; null, with the
    /// reason on the command line, when the file does not exist or is no drawing (see
    /// HostDrawingFile): then the document's creation, once started, is cancelled.
    /// </summary>
    public HostDocument Open(string fileName)
    {
        string fullPath = Path.GetFullPath(fileName);
        if (!File.Exists(fullPath))
        {
            HostCommandLine.Write("\nCannot find the drawing file \"" + fileName + "\".");
            return null;
        }
        HostDocument current = Active;
        if (current != null)
        {
            current.OnBeginDwgOpen(fullPath);
        }
        HostDocument document = Create(fullPath, true, fileName);
        if (document == null)
        {
            return null;
        }
        HostRecentDocuments.Opened(fullPath);
        if (current != null)
        {
            current.OnEndDwgOpen(fullPath);
        }
        return document;
    }

    /// <summary>
    /// A new drawing gets a new database with its default tables and layer "0"; an opened one, or
    /// one started from a template, reads that file (named as typed) once its creation started.
    /// </summary>
    private HostDocument Create(string fileName, bool isNamed, string typedName = null)
    {
        HostDocument document = new HostDocument(fileName, isNamed);
        DocumentCreateStarted?.Invoke(document);
        try
        {
            if (typedName != null)
            {
                document.Database = HostDrawingFile.Read(Path.GetFullPath(typedName));
                // A drawing started from a template has no file yet.
                document.Database.Filename = isNamed ? fileName : "";
            }
        }
        catch (HostDrawingFile.FormatException e)
        {
            DocumentCreationCanceled?.Invoke(document);
            HostCommandLine.Write("\nCannot read the drawing file \"" + typedName + "\": " + e.Message);
            return null;
        }
        m_documents.Add(document);
        // The new drawing is the working database from here on, as handlers of its creation read it.
        EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices.WorkingDatabase = document.Database;
        DocumentCreated?.Invoke(document);
        Activate(document);
        return document;
    }

    public void Activate(HostDocument document)
    {
        if (Active == document)
        {
            return;
        }
        if (Active != null)
        {
            DocumentToBeDeactivated?.Invoke(Active);
        }
        DocumentToBeActivated?.Invoke(document);
        Active = document;
        EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices.WorkingDatabase = document.Database;
        DocumentActivated?.Invoke(document);
        DocumentBecameCurrent?.Invoke(document);
    }

    /// <summary>
    /// Asks the document's handlers whether it may close; a veto aborts the close.
    /// </summary>
    public bool MayClose(HostDocument document)
    {
        if (!document.OnBeginDocumentClose())
        {
            document.OnCloseAborted();
            return false;
        }
        return true;
    }

    /// <summary>
    /// The user's close of all documents: the application's handlers, then each document's, may
    /// veto it; false when one did, and then no document closes.
    /// </summary>
    public bool MayCloseAll()
    {
        if (!HostApplication.OnBeginCloseAll())
        {
            return false;
        }
        foreach (HostDocument document in m_documents.ToArray())
        {
            if (!MayClose(document))
            {
                return false;
            }
        }
        return true;
    }

    public void CloseAll()
    {
        while (m_documents.Count > 0)
        {
            Close(m_documents[0]);
        }
    }

    /// <summary>
    /// Saves the document's drawing to the file named (its own file when none is); the drawing is
    /// then unmodified (DBMOD 0).
    /// </summary>
    public void Save(HostDocument document, string fileName)
    {
        string path = Path.GetFullPath(string.IsNullOrEmpty(fileName) ? document.FileName : fileName);
        HostDrawingFile.Write(document.Database, path);
        document.Database.Dbmod = 0;
        HostRecentDocuments.Saved(path);
    }

    /// <summary>
    /// Changes the lock of a document: the handlers hear of the change before and after it; where
    /// the change may be vetoed, a veto after it puts the old mode back, and false is returned.
    /// </summary>
    public bool ChangeLockMode(HostDocument document, int newMode, string globalCommandName, bool mayVeto)
    {
        int current = document.LockMode;
        string name = globalCommandName ?? "";
        DocumentLockModeWillChange?.Invoke(document, current, newMode, current, name);
        document.LockMode = newMode;
        bool vetoed = false;
        if (DocumentLockModeChanged != null)
        {
            foreach (Func<HostDocument, int, int, int, string, bool> handler in DocumentLockModeChanged.GetInvocationList())
            {
                vetoed |= handler(document, current, newMode, newMode, name);
            }
        }
        if (vetoed && mayVeto)
        {
            document.LockMode = current;
            DocumentLockModeChangeVetoed?.Invoke(document, name);
        }
        return !(vetoed && mayVeto);
    }

    public void Close(HostDocument document)
    {
        document.OnCloseWillStart();
        DocumentToBeDestroyed?.Invoke(document);
        m_documents.Remove(document);
        document.IsClosed = true;
        if (Active == document)
        {
            Active = null;
            EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices.WorkingDatabase = null;
            if (m_documents.Count > 0)
            {
                Activate(m_documents[m_documents.Count - 1]);
            }
        }
        DocumentDestroyed?.Invoke(document.FileName);
        if (document.IsNamed)
        {
            HostRecentDocuments.Closed(document.FileName);
        }
    }
}
