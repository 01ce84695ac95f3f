// Stand-in for the host CAD's lock on an xref's drawing file while the xref is edited in place. An
// xref is a block whose drawing comes from another file; the stand-in's drawing files hold no xrefs,
// so no block id names one and every call on an id fails with InvalidInput.
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using ErrorStatus = EvnoTec.ZaldeLix.Runtime.ErrorStatus;

/// <summary>
/// The state of a lock: the xref block whose file it holds, if any.
/// </summary>
internal sealed class HostXrefFileLock
{
    public ObjectId Block = ObjectId.Null;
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
    /// The file of the xref the id names; null for an id that names no xref.
    /// </summary>
    private static string XrefPath(ObjectId id)
    {
        return null;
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
        Host.Block = ObjectId.Null;
        return (int)ErrorStatus.OK;
    }

    public int reloadFile(int xldDlgType)
    {
        return Host.Block.IsNull ? (int)ErrorStatus.NotApplicable : reloadFile(new[] { Host.Block }, xldDlgType);
    }

    public static int consistencyCheck(ObjectId selectedBlockId, out ObjectId[] outOfDate)
    {
        outOfDate = new ObjectId[0];
        return (int)(XrefPath(selectedBlockId) == null ? ErrorStatus.InvalidInput : ErrorStatus.OK);
    }

    public static int reloadFile(ObjectId[] blocks, int xldDlgType)
    {
        foreach (ObjectId block in blocks)
        {
            if (XrefPath(block) == null)
            {
                return (int)ErrorStatus.InvalidInput;
            }
        }
        return (int)ErrorStatus.OK;
    }
}
