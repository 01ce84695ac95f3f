// Stand-in for the host CAD's document: its drawing file, its lock state, and the notifications
// the CAD raises for it, which the layer's editor and document reactors forward.
using System;

internal sealed unsafe class HostDocument
{
    public HostDocument(string fileName, bool isNamed)
    {
        FileName = fileName;
        IsNamed = isNamed;
        LockMode = 2; // NotLocked
        Database = new EvnoTec.ZaldeLix.DatabaseServices.Database(true, false);
        Native = (ZcApDocument*)NativeHeap.Alloc(this, (ulong)sizeof(ZcApDocument));
    }

    public string FileName { get; set; }
    public bool IsNamed { get; set; }
    public int LockMode { get; set; }
    public int DbmodDepth { get; set; }
    public System.Collections.Generic.Stack<int> LockStack { get; } = new System.Collections.Generic.Stack<int>();
    public EvnoTec.ZaldeLix.DatabaseServices.Database Database { get; set; }
    public bool IsClosed { get; set; }
    public ZcApDocument* Native { get; private set; }

    public event Action<string> CommandWillStart;
    public event Action<string> CommandEnded;
    public event Action<string> CommandFailed;
    public event Action<string> CommandCancelled;
    public event Action<string> UnknownCommand;

    public void OnCommandWillStart(string name) { CommandWillStart?.Invoke(name); }
    public void OnCommandEnded(string name) { CommandEnded?.Invoke(name); }
    public void OnCommandFailed(string name) { CommandFailed?.Invoke(name); }
    public void OnCommandCancelled(string name) { CommandCancelled?.Invoke(name); }
    public void OnUnknownCommand(string name) { UnknownCommand?.Invoke(name); }

    public static HostDocument From(ZcApDocument* doc)
    {
        return (HostDocument)NativeHeap.State(*(IntPtr*)doc);
    }
}
