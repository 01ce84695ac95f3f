// Stand-in for the host CAD's transaction manager of a document's database: transactions nest, and
// only the innermost one may end.
using System.Collections.Generic;

internal sealed unsafe class HostTransactionManager
{
    private readonly List<HostTransaction> m_active = new List<HostTransaction>();

    public ZcTransactionManager* Native { get; set; }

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
        HostTransaction transaction = new HostTransaction(this);
        m_active.Add(transaction);
        return transaction;
    }

    /// <summary>
    /// Ends the transaction, committed or aborted; false when it is not the innermost one.
    /// </summary>
    public bool End(HostTransaction transaction, bool commit)
    {
        if (Top != transaction)
        {
            return false;
        }
        m_active.RemoveAt(m_active.Count - 1);
        transaction.Committed = commit;
        transaction.Ended = true;
        return true;
    }
}

internal sealed unsafe class HostTransaction
{
    public HostTransaction(HostTransactionManager manager)
    {
        Manager = manager;
        Native = (ZcTransaction*)NativeHeap.Alloc(this, (ulong)sizeof(ZcTransaction));
    }

    public HostTransactionManager Manager { get; private set; }
    public ZcTransaction* Native { get; private set; }
    public bool Ended { get; set; }
    public bool Committed { get; set; }
}

public unsafe struct ZcTransactionManager
{
    private System.IntPtr m_state;

    private HostTransactionManager Host { get { return (HostTransactionManager)NativeHeap.State(m_state); } }

    public ZcTransaction* startTransaction() { return Host.Start().Native; }
    public int numActiveTransactions() { return Host.Count; }
    public ZcTransaction* topTransaction() { return Host.Top == null ? null : Host.Top.Native; }
}

public unsafe struct ZcTransaction
{
    private System.IntPtr m_state;

    private HostTransaction Host { get { return (HostTransaction)NativeHeap.State(m_state); } }

    /// <summary>
    /// NotApplicable when the transaction is not the innermost active one.
    /// </summary>
    public int commit()
    {
        return (int)(Host.Manager.End(Host, true) ? EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK : EvnoTec.ZaldeLix.Runtime.ErrorStatus.NotApplicable);
    }

    public int abort()
    {
        return (int)(Host.Manager.End(Host, false) ? EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK : EvnoTec.ZaldeLix.Runtime.ErrorStatus.NotApplicable);
    }

    public bool isActive() { return !Host.Ended; }
    public ZcTransactionManager* transactionManager() { return Host.Manager.Native; }
}
