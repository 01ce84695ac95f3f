// Stand-in for the host CAD's document manager: the open documents, the active one, and the
// notifications the CAD raises when documents are created, activated and destroyed.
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
    public event Action<HostDocument> DocumentToBeDestroyed;
    public event Action<string> DocumentDestroyed;
    public event Action<HostDocument> DocumentToBeDeactivated;
    public event Action<HostDocument> DocumentToBeActivated;
    public event Action<HostDocument> DocumentActivated;
    public event Action<HostDocument> DocumentBecameCurrent;

    /// <summary>
    /// A new, unnamed drawing; it becomes the active document.
    /// </summary>
    public HostDocument New()
    {
        m_untitled++;
        return Create(Path.Combine(Directory.GetCurrentDirectory(), "Drawing" + m_untitled + ".dwg"), false);
    }

    /// <summary>
    /// Opens the drawing file in a new document, which becomes the active one; null when the file
    /// does not exist. A file that is no drawing (see HostDrawingFile) throws
    /// HostDrawingFile.FormatException.
    /// </summary>
    public HostDocument Open(string fileName)
    {
        string fullPath = Path.GetFullPath(fileName);
        if (!File.Exists(fullPath))
        {
            return null;
        }
        return Create(fullPath, true, HostDrawingFile.Read(fullPath));
    }

    /// <summary>
    /// A new drawing gets a new database with its default tables and layer "0".
    /// </summary>
    private HostDocument Create(string fileName, bool isNamed, EvnoTec.ZaldeLix.DatabaseServices.Database database = null)
    {
        HostDocument document = new HostDocument(fileName, isNamed);
        if (database != null)
        {
            document.Database = database;
        }
        DocumentCreateStarted?.Invoke(document);
        m_documents.Add(document);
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

    public void Close(HostDocument document)
    {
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
    }
}
