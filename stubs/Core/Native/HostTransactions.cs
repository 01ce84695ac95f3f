// Stand-in for the host's drawing database: the transactions of a database. Transactions nest; an
// object opened in one stays open until the outermost ends. Opening an object for write keeps its
// state first, so that aborting the transaction gives it back; the objects a transaction added to
// the database are taken out again when it aborts. Committing an inner transaction hands what it
// kept over to the one around it.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

internal sealed unsafe class HostTransactionManager
{
    private readonly List<HostTransaction> m_active = new List<HostTransaction>();

    public HostTransactionManager(Database database)
    {
        Database = database;
        Native = (ZcTransactionManager*)NativeHeap.Alloc(this, (ulong)sizeof(ZcTransactionManager));
    }

    public Database Database { get; }
    public ZcTransactionManager* Native { get; }

    public int Count
    {
        get { return m_active.Count; }
    }

    public HostTransaction Top
    {
        get { return m_active.Count == 0 ? null : m_active[m_active.Count - 1]; }
    }

    public HostTransaction Start()
    {
        HostTransaction transaction = new HostTransaction(this, Top);
        m_active.Add(transaction);
        return transaction;
    }

    /// <summary>
    /// Only the innermost transaction may end.
    /// </summary>
    public void End(HostTransaction transaction)
    {
        if (Top != transaction)
        {
            throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.InvalidInput, "Not the innermost transaction");
        }
        m_active.RemoveAt(m_active.Count - 1);
    }

    public bool IsNew(DBObject obj)
    {
        return m_active.Exists(t => t.Created.Contains(obj));
    }

    /// <summary>
    /// An object added to the database while a transaction is open is new in it, and open for
    /// write.
    /// </summary>
    public void Added(DBObject obj)
    {
        HostTransaction top = Top;
        if (top != null)
        {
            top.Created.Add(obj);
            top.Opened.Add(obj);
            obj.SetOpen(OpenMode.ForWrite);
        }
    }

    public void Upgrade(DBObject obj)
    {
        HostTransaction top = Top;
        if (top == null)
        {
            throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.NotOpenForWrite);
        }
        top.Open(obj, OpenMode.ForWrite);
    }
}

internal sealed unsafe class HostTransaction
{
    public HostTransaction(HostTransactionManager manager, HostTransaction outer)
    {
        Manager = manager;
        Outer = outer;
        Native = NativeHeap.Alloc(this, 8);
    }

    public HostTransactionManager Manager { get; }
    public HostTransaction Outer { get; }
    public void* Native { get; }
    public Transaction Wrapper;
    public bool Ended;
    public readonly List<DBObject> Opened = new List<DBObject>();
    public readonly List<DBObject> Created = new List<DBObject>();
    public readonly Dictionary<DBObject, object[]> Kept = new Dictionary<DBObject, object[]>();

    /// <summary>
    /// The object for the id, opened. An erased object opens only with openErased; an entity on a
    /// locked layer opens for write only with forceOpenOnLockedLayer.
    /// </summary>
    public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
    {
        CheckActive();
        if (id.IsNull)
        {
            throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.NullObjectId);
        }
        DBObject obj = Database.ObjectFromId(id);
        if (obj == null || obj.Database == null)
        {
            throw new EvnoTec.ZaldeLix.Runtime.Exception(obj == null ? ErrorStatus.InvalidInput : ErrorStatus.WasErased);
        }
        if (obj.Database != Manager.Database)
        {
            throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.WrongDatabase);
        }
        if (obj.IsErased && !openErased)
        {
            throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.WasErased);
        }
        if (mode == OpenMode.ForWrite && !forceOpenOnLockedLayer && obj is Entity)
        {
            LayerTableRecord layer = Manager.Database.FindLayer(((Entity)obj).Layer);
            if (layer != null && layer.IsLocked)
            {
                throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.OnLockedLayer);
            }
        }
        Open(obj, mode);
        return obj;
    }

    public void Open(DBObject obj, OpenMode mode)
    {
        if (mode == OpenMode.ForWrite && !IsKept(obj))
        {
            Kept.Add(obj, obj.SaveState());
        }
        if (!Opened.Contains(obj))
        {
            Opened.Add(obj);
        }
        obj.SetOpen(mode);
    }

    /// <summary>
    /// Kept by this transaction, or new in it.
    /// </summary>
    private bool IsKept(DBObject obj)
    {
        return Kept.ContainsKey(obj) || Created.Contains(obj);
    }

    /// <summary>
    /// With add false, the object is taken out of the database at once.
    /// </summary>
    public void AddNewlyCreated(DBObject obj, bool add)
    {
        CheckActive();
        if (obj.Database != Manager.Database)
        {
            throw new EvnoTec.ZaldeLix.Runtime.Exception(obj.Database == null ? ErrorStatus.NoDatabase : ErrorStatus.WrongDatabase);
        }
        if (!add)
        {
            obj.Database.RemoveObject(obj);
            return;
        }
        if (!Created.Contains(obj))
        {
            Created.Add(obj);
        }
        if (!Opened.Contains(obj))
        {
            Opened.Add(obj);
        }
    }

    /// <summary>
    /// Aborting gives the objects opened for write their kept state and takes out the objects
    /// added; then what the transaction kept, added and opened passes to the one around it, or,
    /// for the outermost, the objects close and, on commit, the database tells of each object
    /// opened for write and, when there was one, is modified (DBMOD).
    /// </summary>
    public void End(bool commit)
    {
        CheckActive();
        Manager.End(this);
        Ended = true;
        if (!commit)
        {
            foreach (KeyValuePair<DBObject, object[]> kept in Kept)
            {
                kept.Key.RestoreState(kept.Value);
            }
            for (int i = Created.Count - 1; i >= 0; i--)
            {
                if (Created[i].Database != null)
                {
                    Created[i].Database.RemoveObject(Created[i]);
                }
            }
        }
        if (Outer != null)
        {
            if (commit)
            {
                foreach (KeyValuePair<DBObject, object[]> kept in Kept)
                {
                    if (!Outer.IsKept(kept.Key))
                    {
                        Outer.Kept.Add(kept.Key, kept.Value);
                    }
                }
                Outer.Created.AddRange(Created);
            }
            foreach (DBObject obj in Opened)
            {
                if (!Outer.Opened.Contains(obj) && obj.Database != null)
                {
                    Outer.Opened.Add(obj);
                }
            }
        }
        else
        {
            foreach (DBObject obj in Opened)
            {
                obj.SetClosed();
            }
            if (commit && (Kept.Count > 0 || Created.Count > 0))
            {
                Manager.Database.Dbmod |= 1;
            }
            if (commit)
            {
                foreach (DBObject obj in Kept.Keys)
                {
                    if (obj.Database != null)
                    {
                        obj.Database.OnObjectModified(obj);
                    }
                }
            }
        }
        Kept.Clear();
        Created.Clear();
        Opened.Clear();
    }

    private void CheckActive()
    {
        if (Ended)
        {
            throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.InvalidInput, "The transaction has ended");
        }
    }
}
