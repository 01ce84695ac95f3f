// Stand-ins for the host CAD's functions that the application services call: the document manager,
// the command table, the command line's print, the system variables and their iterator, and the
// Win32 calls of Core.Application.
using System;
using System.Threading;

internal unsafe partial class Module1
{
    private static ZcEdCommandStack* s_commandStack;

    internal static ZcApDocManager* zcDocManagerPtr()
    {
        return HostDocumentManager.Instance.Native;
    }

    internal static ZcEdCommandStack* zcedRegCmds()
    {
        if (s_commandStack == null)
        {
            s_commandStack = (ZcEdCommandStack*)NativeHeap.Alloc(HostCommandTable.Instance, (ulong)sizeof(ZcEdCommandStack));
        }
        return s_commandStack;
    }

    internal static void zcutPrintf(string message)
    {
        HostCommandLine.Write(message);
    }

    internal static IntPtr zcapLongTransactionManagerPtr()
    {
        return (IntPtr)NativeHeap.Alloc(new object(), 8);
    }

    internal static bool zcedIsInBackgroundMode()
    {
        return HostCommandLine.BackgroundMode;
    }

    /// <summary>
    /// Quiescent while no command runs in the current document.
    /// </summary>
    internal static bool zcedCurDocRTQuiescent()
    {
        return !HostCommandLine.CommandActive;
    }

    internal static void zcedUpdateDisplay()
    {
        HostCommandLine.DisplayUpdates++;
    }

    internal static uint GetCurrentThreadId()
    {
        return (uint)Thread.CurrentThread.ManagedThreadId;
    }

    /// <summary>
    /// Only WM_QUIT posted to the host's own thread is understood: the host quits once the running
    /// command returns.
    /// </summary>
    internal static int PostThreadMessageW(uint threadId, uint message, UIntPtr wParam, IntPtr lParam)
    {
        if (message == 18 && threadId == GetCurrentThreadId())
        {
            HostCommandLine.QuitPosted = true;
            return 1;
        }
        return 0;
    }

    internal static int IsWindowEnabled(HWND__* hWnd)
    {
        return 1;
    }

    internal static int EnableWindow(HWND__* hWnd, int enable)
    {
        return 0;
    }

    internal static HICON__* ZcUiGetApplicationIcon(int size, bool large)
    {
        return null;
    }

    internal static IntPtr SendMessageW(HWND__* hWnd, uint message, UIntPtr wParam, HICON__* lParam)
    {
        return IntPtr.Zero;
    }
}

internal unsafe partial class Module1
{
    internal static int zcedGetVar(string name, out object value)
    {
        return (int)(HostSystemVariables.TryGet(name, out value) ? EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK : EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput);
    }

    /// <summary>
    /// An unknown name, and a value that does not convert to the variable's type, are invalid input.
    /// </summary>
    internal static int zcedSetVar(string name, object value)
    {
        try
        {
            return (int)(HostSystemVariables.Set(name, value) ? EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK : EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput);
        }
        catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
        {
            return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput;
        }
    }
}

/// <summary>
/// The state of a system-variable iterator: the names when it was made and a position.
/// </summary>
internal sealed class HostSysVarIterator
{
    public string[] Names = HostSystemVariables.Names;
    public int Position;
}

public struct ZcEdSysVarIterator
{
    private IntPtr m_state;
}

/// <summary>
/// A system variable, as the iterator hands it out: a copy the caller deletes.
/// </summary>
public unsafe struct ZcRxVariable
{
    private IntPtr m_state;

    public string name() { return (string)NativeHeap.State(m_state); }
}

internal unsafe partial class Module1
{
    private static HostSysVarIterator SysVarIterator(ZcEdSysVarIterator* iterator)
    {
        return (HostSysVarIterator)NativeHeap.State(*(IntPtr*)iterator);
    }

    internal static ZcEdSysVarIterator* zcedCreateSysVarIterator()
    {
        return (ZcEdSysVarIterator*)NativeHeap.Alloc(new HostSysVarIterator(), (ulong)sizeof(ZcEdSysVarIterator));
    }

    /// <summary>
    /// The variable at the position, as a new object.
    /// </summary>
    internal static ZcRxVariable* gei(ZcEdSysVarIterator* iterator)
    {
        HostSysVarIterator host = SysVarIterator(iterator);
        return (ZcRxVariable*)NativeHeap.Alloc(host.Names[host.Position], (ulong)sizeof(ZcRxVariable));
    }

    /// <summary>
    /// Back to the first variable.
    /// </summary>
    internal static void gej(ZcEdSysVarIterator* iterator)
    {
        SysVarIterator(iterator).Position = 0;
    }

    /// <summary>
    /// True past the last variable.
    /// </summary>
    internal static bool gek(ZcEdSysVarIterator* iterator)
    {
        HostSysVarIterator host = SysVarIterator(iterator);
        return host.Position >= host.Names.Length;
    }

    internal static void gel(ZcEdSysVarIterator* iterator)
    {
        SysVarIterator(iterator).Position++;
    }
}
