// Stand-in for the host CAD's lock on an xref's drawing file while the xref is edited in place. An
// xref is a block whose drawing comes from another file (<xref> in the drawing file). Locking keeps
// the file's time; the file is out of date once it was written after that. Releasing saves the
// xref's drawing back to its file unless told not to, and reloading reads the file again.
using System;
using System.Collections.Generic;
using System.IO;
using EvnoTec.ZaldeLix.DatabaseServices;
using ErrorStatus = EvnoTec.ZaldeLix.Runtime.ErrorStatus;

/// <summary>
/// The state of a lock: the xref block whose file it holds, if any.
/// </summary>
internal sealed class HostXrefFileLock
{
    public ObjectId Block = ObjectId.Null;

    /// <summary>
    /// When each xref file was last read or saved by the host, by full path.
    /// </summary>
    public static readonly Dictionary<string, DateTime> Loaded = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
}

public unsafe struct ZcEdXrefFileLock
{
    private IntPtr m_state;

    private HostXrefFileLock Host { get { return (HostXrefFileLock)NativeHeap.State(m_state); } }

    internal static ZcEdXrefFileLock* create()
    {
        return (ZcEdXrefFileLock*)NativeHeap.Alloc(new HostXrefFileLock(), (ulong)sizeof(ZcEdXrefFileLock));
    }

    /// <summary>
    /// The xref block the id names: the block itself, or the block a reference shows; null for an
    /// id that names no xref.
    /// </summary>
    private static BlockTableRecord XrefBlock(ObjectId id)
    {
        DBObject obj = id.IsNull ? null : Database.ObjectFromId(id);
        BlockReference reference = obj as BlockReference;
        BlockTableRecord block = reference != null ? Database.ObjectFromId(reference.BlockTableRecord) as BlockTableRecord : obj as BlockTableRecord;
        return block != null && block.IsFromExternalReference ? block : null;
    }

    /// <summary>
    /// The file of the xref the id names; null for an id that names no xref.
    /// </summary>
    private static string XrefPath(ObjectId id)
    {
        BlockTableRecord block = XrefBlock(id);
        if (block == null)
        {
            return null;
        }
        string path = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(block.Database.Filename)), block.PathName));
        if (!HostXrefFileLock.Loaded.ContainsKey(path) && File.Exists(path))
        {
            HostXrefFileLock.Loaded[path] = File.GetLastWriteTimeUtc(path);
        }
        return path;
    }

    /// <summary>
    /// Reads the xref's file again into its block.
    /// </summary>
    private static int Reload(ObjectId id)
    {
        string path = XrefPath(id);
        if (path == null)
        {
            return (int)ErrorStatus.InvalidInput;
        }
        if (!File.Exists(path))
        {
            return (int)ErrorStatus.FileNotFound;
        }
        BlockTableRecord block = XrefBlock(id);
        block.SetXref(block.PathName, HostDrawingFile.Read(path));
        HostXrefFileLock.Loaded[path] = File.GetLastWriteTimeUtc(path);
        return (int)ErrorStatus.OK;
    }

    public int lockFile(ObjectId selectedBlockId)
    {
        if (XrefPath(selectedBlockId) == null)
        {
            return (int)ErrorStatus.InvalidInput;
        }
        Host.Block = selectedBlockId;
        return (int)ErrorStatus.OK;
    }

    /// <summary>
    /// NotApplicable when the lock holds no file.
    /// </summary>
    public int releaseFile(bool skipSaveback, bool reload)
    {
        if (Host.Block.IsNull)
        {
            return (int)ErrorStatus.NotApplicable;
        }
        ObjectId block = Host.Block;
        Host.Block = ObjectId.Null;
        string path = XrefPath(block);
        if (!skipSaveback)
        {
            HostDrawingFile.Write(XrefBlock(block).GetXrefDatabase(false), path);
            HostXrefFileLock.Loaded[path] = File.GetLastWriteTimeUtc(path);
        }
        return reload ? Reload(block) : (int)ErrorStatus.OK;
    }

    public int reloadFile(int xldDlgType)
    {
        return Host.Block.IsNull ? (int)ErrorStatus.NotApplicable : reloadFile(new[] { Host.Block }, xldDlgType);
    }

    /// <summary>
    /// The selected xref and the xrefs of its drawing whose files were written since the host read
    /// them.
    /// </summary>
    public static int consistencyCheck(ObjectId selectedBlockId, out ObjectId[] outOfDate)
    {
        List<ObjectId> changed = new List<ObjectId>();
        outOfDate = new ObjectId[0];
        BlockTableRecord block = XrefBlock(selectedBlockId);
        if (block == null)
        {
            return (int)ErrorStatus.InvalidInput;
        }
        AddOutOfDate(block, changed);
        outOfDate = changed.ToArray();
        return (int)ErrorStatus.OK;
    }

    private static void AddOutOfDate(BlockTableRecord block, List<ObjectId> changed)
    {
        string path = XrefPath(block.ObjectId);
        if (File.Exists(path) && File.GetLastWriteTimeUtc(path) > HostXrefFileLock.Loaded[path])
        {
            changed.Add(block.ObjectId);
        }
        Database xrefDb = block.GetXrefDatabase(false);
        if (xrefDb == null)
        {
            return;
        }
        foreach (DBObject obj in xrefDb.Objects())
        {
            BlockTableRecord nested = obj as BlockTableRecord;
            if (nested != null && nested.IsFromExternalReference)
            {
                AddOutOfDate(nested, changed);
            }
        }
    }

    public static int reloadFile(ObjectId[] blocks, int xldDlgType)
    {
        foreach (ObjectId block in blocks)
        {
            int status = Reload(block);
            if (status != (int)ErrorStatus.OK)
            {
                return status;
            }
        }
        return (int)ErrorStatus.OK;
    }
}
