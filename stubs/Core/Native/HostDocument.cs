// Stand-in for the host CAD's document: its drawing file, its lock state, whether it is open
// read-only, and the notifications the CAD raises for it, which the layer's editor and document
// reactors forward.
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
    public System.Collections.Generic.Stack<short> DbmodStack { get; } = new System.Collections.Generic.Stack<short>();
    public System.Collections.Generic.Stack<int> LockStack { get; } = new System.Collections.Generic.Stack<int>();
    public EvnoTec.ZaldeLix.DatabaseServices.Database Database { get; set; }
    public bool IsClosed { get; set; }
    public bool ReadOnly { get; set; }

    /// <summary>
    /// The template drawing a new drawing was started from; null for none.
    /// </summary>
    public string TemplateFileName { get; set; }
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

    /// <summary>
    /// Each handler returns true to veto the close.
    /// </summary>
    public event Func<bool> BeginDocumentClose;
    public event Action CloseAborted;
    public event Action CloseWillStart;
    public event Action<string> LispWillStart;
    public event Action LispEnded;
    public event Action LispCancelled;
    public event Action ImpliedSelectionChanged;
    public event Action ViewChanged;
    public event Action<string> BeginDwgOpen;
    public event Action<string> EndDwgOpen;
    public event Action<string, string> LayoutSwitching;
    public event Action<string> LayoutSwitched;
    public event Action<string> ModelessOperationWillStart;
    public event Action<string> ModelessOperationEnded;

    /// <summary>
    /// True when no handler vetoed.
    /// </summary>
    public bool OnBeginDocumentClose()
    {
        bool vetoed = false;
        if (BeginDocumentClose != null)
        {
            foreach (Func<bool> handler in BeginDocumentClose.GetInvocationList())
            {
                vetoed |= handler();
            }
        }
        return !vetoed;
    }

    public void OnCloseAborted() { CloseAborted?.Invoke(); }
    public void OnCloseWillStart() { CloseWillStart?.Invoke(); }
    public void OnLispWillStart(string firstLine) { LispWillStart?.Invoke(firstLine); }
    public void OnLispEnded() { LispEnded?.Invoke(); }
    public void OnLispCancelled() { LispCancelled?.Invoke(); }
    public void OnImpliedSelectionChanged() { ImpliedSelectionChanged?.Invoke(); }
    public void OnViewChanged() { ViewChanged?.Invoke(); }
    public void OnBeginDwgOpen(string fileName) { BeginDwgOpen?.Invoke(fileName); }
    public void OnEndDwgOpen(string fileName) { EndDwgOpen?.Invoke(fileName); }
    public void OnModelessOperationWillStart(string context) { ModelessOperationWillStart?.Invoke(context); }
    public void OnModelessOperationEnded(string context) { ModelessOperationEnded?.Invoke(context); }

    /// <summary>
    /// The drawing's layouts, and the current one (CTAB).
    /// </summary>
    public System.Collections.Generic.List<string> Layouts { get; } = new System.Collections.Generic.List<string> { "Model", "Layout1", "Layout2" };
    public string CurrentLayout { get; private set; } = "Model";

    /// <summary>
    /// Makes the layout current, as its name is kept; false for a name that is no layout.
    /// </summary>
    public bool SwitchLayout(string name)
    {
        string layout = Layouts.Find(l => string.Equals(l, name, StringComparison.OrdinalIgnoreCase));
        if (layout == null)
        {
            return false;
        }
        LayoutSwitching?.Invoke(CurrentLayout, layout);
        CurrentLayout = layout;
        LayoutSwitched?.Invoke(layout);
        return true;
    }

    /// <summary>
    /// The context of a modeless operation: the command name of the lock taken outside any
    /// command, while it is held.
    /// </summary>
    public string ModelessContext { get; set; }

    /// <summary>
    /// The application's transaction manager of this document's database.
    /// </summary>
    public ZcTransactionManager* TransactionManager
    {
        get { return Database.TransactionState.Native; }
    }

    public static HostDocument From(ZcApDocument* doc)
    {
        return (HostDocument)NativeHeap.State(*(IntPtr*)doc);
    }
}
