// Stand-in for the host CAD's long transactions: editing a block in place (REFEDIT) checks its
// objects out into a long transaction; closing it (REFCLOSE) checks them back in, or aborts the
// transaction when the edits are discarded. Each step raises the notifications that the layer's long
// transaction reactor forwards.
using System;
using EvnoTec.ZaldeLix.DatabaseServices;

internal static class HostLongTransactions
{
    public static event Action CheckingOut;
    public static event Action<LongTransaction> CheckedOut;
    public static event Action<LongTransaction> CheckingIn;
    public static event Action<LongTransaction> CheckedIn;
    public static event Action<LongTransaction> Aborted;

    /// <summary>
    /// The block being edited in place, and its transaction; null when none is.
    /// </summary>
    public static string Block { get; private set; }
    public static LongTransaction Current { get; private set; }

    public static bool CheckOut(string block)
    {
        if (Current != null)
        {
            return false;
        }
        CheckingOut?.Invoke();
        Block = block;
        Current = new LongTransaction();
        CheckedOut?.Invoke(Current);
        return true;
    }

    /// <summary>
    /// Checks the edits in, or discards them by aborting the transaction.
    /// </summary>
    public static bool Close(bool save)
    {
        LongTransaction transaction = Current;
        if (transaction == null)
        {
            return false;
        }
        if (save)
        {
            CheckingIn?.Invoke(transaction);
        }
        Current = null;
        Block = null;
        (save ? CheckedIn : Aborted)?.Invoke(transaction);
        return true;
    }
}

/// <summary>
/// The long transaction reactor: forwards the host's notifications to the LongTransactionManager.
/// </summary>
internal sealed class HostLongTransactionReactor : HostReactor
{
    public HostLongTransactionReactor(EvnoTec.ZaldeLix.ApplicationServices.LongTransactionManager owner)
    {
        HostLongTransactions.CheckingOut += () => { if (Has(1)) Forward(() => owner.FireCheckingOut(new EvnoTec.ZaldeLix.ApplicationServices.CheckingOutEventArgs())); };
        HostLongTransactions.CheckedOut += t => { if (Has(2)) Forward(() => owner.FireCheckedOut(new EvnoTec.ZaldeLix.ApplicationServices.LongTransactionEventArgs(t))); };
        HostLongTransactions.CheckingIn += t => { if (Has(4)) Forward(() => owner.FireCheckingIn(new EvnoTec.ZaldeLix.ApplicationServices.LongTransactionEventArgs(t))); };
        HostLongTransactions.CheckedIn += t => { if (Has(8)) Forward(() => owner.FireCheckedIn(new EvnoTec.ZaldeLix.ApplicationServices.LongTransactionEventArgs(t))); };
        HostLongTransactions.Aborted += t => { if (Has(16)) Forward(() => owner.FireAborted(new EvnoTec.ZaldeLix.ApplicationServices.LongTransactionEventArgs(t))); };
    }
}

public unsafe struct CLongTransactionReactorImpl
{
    private IntPtr m_state;

    private HostReactor Host { get { return (HostReactor)NativeHeap.State(m_state); } }

    public CLongTransactionReactorImpl* Initialize(EvnoTec.ZaldeLix.ApplicationServices.LongTransactionManager owner)
    {
        fixed (CLongTransactionReactorImpl* self = &this)
        {
            NativeHeap.Construct(self, new HostLongTransactionReactor(owner));
            return self;
        }
    }

    public void addFlag(int flag) { Host.Flags |= flag; }
    public void removeFlag(int flag) { Host.Flags &= ~flag; }
}
