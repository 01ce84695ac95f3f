// Stand-in for the host CAD's list of recently used drawings: the most recent first, each with its
// file, format version, times, users and pin state; the host tells listeners when a listed drawing
// is closed and when its pin state changes.
using System;
using System.Collections.Generic;
using System.IO;

internal sealed unsafe class HostRecentDocument
{
    public HostRecentDocument(string path)
    {
        Path = path;
        Native = (ZcApRecentDocument*)NativeHeap.Alloc(this, (ulong)sizeof(ZcApRecentDocument));
    }

    public string Path { get; private set; }
    public string Version { get; set; }
    public DateTime LastOpenedTime { get; set; }
    public string LastSavedBy { get; set; }
    public string CurrentlyOpenBy { get; set; }
    public bool Pinned { get; set; }
    public ZcApRecentDocument* Native { get; private set; }
}

internal static class HostRecentDocuments
{
    private static readonly List<HostRecentDocument> s_documents = new List<HostRecentDocument>();

    public static event Action<HostRecentDocument> DocumentClosed;
    public static event Action<HostRecentDocument> PinStateChanged;

    public static IList<HostRecentDocument> Documents
    {
        get { return s_documents; }
    }

    public static HostRecentDocument Find(string path)
    {
        return s_documents.Find(d => string.Equals(d.Path, path, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// An opened drawing goes to the top of the list, open by the current user.
    /// </summary>
    public static void Opened(string path)
    {
        HostRecentDocument document = Find(path);
        if (document == null)
        {
            document = new HostRecentDocument(path);
            document.LastSavedBy = "";
        }
        else
        {
            s_documents.Remove(document);
        }
        s_documents.Insert(0, document);
        document.Version = FormatVersion(path);
        document.LastOpenedTime = DateTime.Now;
        document.CurrentlyOpenBy = Environment.UserName;
    }

    public static void Saved(string path)
    {
        HostRecentDocument document = Find(path);
        if (document != null)
        {
            document.LastSavedBy = Environment.UserName;
            document.Version = FormatVersion(path);
        }
    }

    public static void Closed(string path)
    {
        HostRecentDocument document = Find(path);
        if (document != null)
        {
            document.CurrentlyOpenBy = "";
            DocumentClosed?.Invoke(document);
        }
    }

    public static void SetPinned(HostRecentDocument document, bool pinned)
    {
        if (document.Pinned != pinned)
        {
            document.Pinned = pinned;
            PinStateChanged?.Invoke(document);
        }
    }

    /// <summary>
    /// The version attribute of the drawing file's root element; empty when it has none.
    /// </summary>
    private static string FormatVersion(string path)
    {
        // Reading the version as an XML attribute suits only this stub's drawing files; the host's
        // drawing files are binary and carry their format version in a header.
        try
        {
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(path))
            {
                reader.MoveToContent();
                return reader.GetAttribute("version") ?? "";
            }
        }
        catch (Exception e) when (e is IOException || e is System.Xml.XmlException)
        {
            return "";
        }
    }
}

public unsafe struct ZcApRecentDocument
{
    private IntPtr m_state;

    private HostRecentDocument Host { get { return (HostRecentDocument)NativeHeap.State(m_state); } }

    public string path() { return Host.Path; }
    public string version() { return Host.Version; }
    public DateTime lastOpenedTime() { return Host.LastOpenedTime; }
    public string lastSavedBy() { return Host.LastSavedBy; }
    public string currentlyOpenBy() { return Host.CurrentlyOpenBy; }

    /// <summary>
    /// The stand-in's drawing files carry no preview: no bitmap.
    /// </summary>
    public IntPtr preview() { return IntPtr.Zero; }
    public bool isPinned() { return Host.Pinned; }
    public void setPinned(bool pinned) { HostRecentDocuments.SetPinned(Host, pinned); }
}

/// <summary>
/// The state of a recent-document iterator: a snapshot of the list and a position in it.
/// </summary>
internal sealed class HostRecentDocumentIterator
{
    public HostRecentDocument[] Documents;
    public int Position;
}

public unsafe struct ZcApRecentDocumentIterator
{
    private IntPtr m_state;

    private HostRecentDocumentIterator Host { get { return (HostRecentDocumentIterator)NativeHeap.State(m_state); } }

    public bool done() { return Host.Position >= Host.Documents.Length; }
    public void step() { Host.Position++; }
    public ZcApRecentDocument* document() { return Host.Documents[Host.Position].Native; }
}

/// <summary>
/// The host's list of recent documents, as the layer reaches it.
/// </summary>
public unsafe struct ZcApRecentDocuments
{
    private IntPtr m_state;

    public int count() { return HostRecentDocuments.Documents.Count; }

    public ZcApRecentDocumentIterator* newIterator()
    {
        HostRecentDocumentIterator iterator = new HostRecentDocumentIterator();
        iterator.Documents = new HostRecentDocument[HostRecentDocuments.Documents.Count];
        HostRecentDocuments.Documents.CopyTo(iterator.Documents, 0);
        return (ZcApRecentDocumentIterator*)NativeHeap.Alloc(iterator, (ulong)sizeof(ZcApRecentDocumentIterator));
    }
}

/// <summary>
/// The recent-document reactor: forwards the host's notifications to the RecentDocumentCollection.
/// </summary>
internal sealed class HostRecentDocumentReactor : HostReactor
{
    public unsafe HostRecentDocumentReactor(EvnoTec.ZaldeLix.ApplicationServices.RecentDocumentCollection owner)
    {
        HostRecentDocuments.DocumentClosed += d => { if (Has(1)) Forward(() => owner.FireDocumentClosed(new EvnoTec.ZaldeLix.ApplicationServices.DocumentClosedEventArgs(RecentDocument(d)))); };
        HostRecentDocuments.PinStateChanged += d => { if (Has(2)) Forward(() => owner.FireDocumentPinStateChanged(new EvnoTec.ZaldeLix.ApplicationServices.DocumentPinStateChangedEventArgs(RecentDocument(d)))); };
    }

    private static unsafe EvnoTec.ZaldeLix.ApplicationServices.RecentDocument RecentDocument(HostRecentDocument document)
    {
        return new EvnoTec.ZaldeLix.ApplicationServices.RecentDocument(document.Native);
    }
}

public unsafe struct RecentDocumentReactor
{
    private IntPtr m_state;

    private HostReactor Host { get { return (HostReactor)NativeHeap.State(m_state); } }

    public RecentDocumentReactor* Initialize(EvnoTec.ZaldeLix.ApplicationServices.RecentDocumentCollection owner)
    {
        fixed (RecentDocumentReactor* self = &this)
        {
            NativeHeap.Construct(self, new HostRecentDocumentReactor(owner));
            return self;
        }
    }

    public void addFlag(int flag) { Host.Flags |= flag; }
    public void removeFlag(int flag) { Host.Flags &= ~flag; }
}

internal unsafe partial class Module1
{
    private static ZcApRecentDocuments* s_recentDocuments;

    internal static ZcApRecentDocuments* zcapRecentDocumentsPtr()
    {
        if (s_recentDocuments == null)
        {
            s_recentDocuments = (ZcApRecentDocuments*)NativeHeap.Alloc(new object(), (ulong)sizeof(ZcApRecentDocuments));
        }
        return s_recentDocuments;
    }
}
