// Stand-ins for the native structs of the host's drawing database.
using System;
using EvnoTec.ZaldeLix.DatabaseServices;

/// <summary>
/// A resbuf chain: the native object's state is the list of typed values it holds.
/// </summary>
public unsafe struct resbuf
{
    private IntPtr m_state;

    internal static resbuf* Create(TypedValue[] values)
    {
        return (resbuf*)NativeHeap.Alloc(values, (ulong)sizeof(resbuf));
    }

    internal static TypedValue[] Values(resbuf* chain)
    {
        return chain == null ? new TypedValue[0] : (TypedValue[])NativeHeap.State(chain->m_state);
    }
}

/// <summary>
/// A database's native transaction manager: its state is the database's HostTransactionManager.
/// </summary>
public unsafe struct ZcTransactionManager
{
    private IntPtr m_state;

    internal HostTransactionManager Host { get { return (HostTransactionManager)NativeHeap.State(m_state); } }

    public ZcTransaction* startTransaction() { return (ZcTransaction*)Host.Start().Native; }
    public int numActiveTransactions() { return Host.Count; }
    public ZcTransaction* topTransaction() { return Host.Top == null ? null : (ZcTransaction*)Host.Top.Native; }
}

/// <summary>
/// A native transaction: its state is a HostTransaction.
/// </summary>
public unsafe struct ZcTransaction
{
    private IntPtr m_state;

    internal HostTransaction Host { get { return (HostTransaction)NativeHeap.State(m_state); } }

    /// <summary>
    /// NotApplicable when the transaction is not the innermost active one.
    /// </summary>
    public int commit() { return End(true); }
    public int abort() { return End(false); }
    public bool isActive() { return !Host.Ended; }
    public ZcTransactionManager* transactionManager() { return Host.Manager.Native; }

    private int End(bool commit)
    {
        if (Host.Ended || Host.Manager.Top != Host)
        {
            return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.NotApplicable;
        }
        Host.End(commit);
        return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK;
    }
}
