// Stand-in for the host CAD's in-place MText editor. Invoked on an MText, it runs a session on the
// command line: each typed line is text inserted at the cursor (a new paragraph after earlier text),
// an empty line ends the session and keeps the text, ^C cancels it, and 'NAME runs the command NAME
// transparently, while the editor is current. The editor keeps the text, the selection, its own
// clipboard, undo and redo steps and its display toggles; its dialogs are modal host dialogs on the
// command line. Also the native MText and field objects it edits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ErrorStatus = EvnoTec.ZaldeLix.Runtime.ErrorStatus;

/// <summary>
/// Database objects are laid out as the Runtime's RXObject reads them: the first field holds the
/// handle of their managed type, the second the handle of their state.
/// </summary>
internal static unsafe class HostRx
{
    public static void* Alloc(Type type, object state)
    {
        IntPtr* p = (IntPtr*)Marshal.AllocHGlobal(2 * IntPtr.Size);
        p[0] = GCHandle.ToIntPtr(GCHandle.Alloc(type));
        p[1] = GCHandle.ToIntPtr(GCHandle.Alloc(state));
        return p;
    }

    public static object State(void* p)
    {
        return NativeHeap.State(((IntPtr*)p)[1]);
    }
}

internal sealed class HostMText
{
    public string Contents = "";
}

public unsafe struct ZcDbMText
{
    private IntPtr m_type;
    private IntPtr m_state;

    private HostMText Host { get { return (HostMText)NativeHeap.State(m_state); } }

    internal static ZcDbMText* create()
    {
        return (ZcDbMText*)HostRx.Alloc(typeof(EvnoTec.ZaldeLix.DatabaseServices.MText), new HostMText());
    }

    public string contents() { return Host.Contents; }
    public void setContents(string contents) { Host.Contents = contents ?? ""; }
}

public unsafe struct ZcDbField
{
    private IntPtr m_type;
    private IntPtr m_state;

    internal static ZcDbField* create(string fieldCode)
    {
        return (ZcDbField*)HostRx.Alloc(typeof(EvnoTec.ZaldeLix.DatabaseServices.Field), fieldCode ?? "");
    }

    public string fieldCode() { return (string)NativeHeap.State(m_state); }
}

internal sealed class HostTextEditorSettings
{
    public double DefinedHeight;
    public bool SimpleMText;
    public bool TabSupported = true;
    public int Type;
    public int Flags;
}

public unsafe struct ZcEdInplaceTextEditorSettings
{
    private IntPtr m_state;

    public enum EntityType
    {
        kDefault = 0,
        kTableCell,
        kMultiAttribute
    }

    private static HostTextEditorSettings Host(ZcEdInplaceTextEditorSettings* p) { return (HostTextEditorSettings)NativeHeap.State(p->m_state); }

    internal static ZcEdInplaceTextEditorSettings* create()
    {
        return (ZcEdInplaceTextEditorSettings*)NativeHeap.Alloc(new HostTextEditorSettings(), (ulong)sizeof(ZcEdInplaceTextEditorSettings));
    }

    public static double get_definedHeight(ZcEdInplaceTextEditorSettings* p) { return Host(p).DefinedHeight; }
    public static void set_definedHeight(ZcEdInplaceTextEditorSettings* p, double value) { Host(p).DefinedHeight = value; }
    public static bool get_simpleMText(ZcEdInplaceTextEditorSettings* p) { return Host(p).SimpleMText; }
    public static void set_simpleMText(ZcEdInplaceTextEditorSettings* p, bool value) { Host(p).SimpleMText = value; }
    public static bool get_tabSupported(ZcEdInplaceTextEditorSettings* p) { return Host(p).TabSupported; }
    public static void set_tabSupported(ZcEdInplaceTextEditorSettings* p, bool value) { Host(p).TabSupported = value; }
    public static EntityType get_type(ZcEdInplaceTextEditorSettings* p) { return (EntityType)Host(p).Type; }
    public static void set_type(ZcEdInplaceTextEditorSettings* p, EntityType value) { Host(p).Type = (int)value; }
    public static int get_flags(ZcEdInplaceTextEditorSettings* p) { return Host(p).Flags; }
    public static void set_flags(ZcEdInplaceTextEditorSettings* p, int value) { Host(p).Flags = value; }
}

/// <summary>
/// One editing session on an MText.
/// </summary>
internal sealed unsafe class HostTextEditor
{
    /// <summary>
    /// The paragraph and character settings the ribbon sets (numbering, indent, attachment,
    /// background, character set, ...), by name.
    /// </summary>
    public readonly Dictionary<string, int> Formats = new Dictionary<string, int>();

    private sealed class Step
    {
        public int Type;
        public string Text;
        public int Cursor;
    }

    private static string s_clipboard = "";

    public static HostTextEditor Current;

    private readonly List<Step> m_undo = new List<Step>();
    private readonly List<Step> m_redo = new List<Step>();

    public HostTextEditor(HostTextEditorSettings settings, string text)
    {
        Settings = settings;
        Text = text;
        if ((settings.Flags & 2) != 0)
        {
            SelectionStart = 0;
            SelectionLength = text.Length;
        }
        else
        {
            SelectionStart = (settings.Flags & 4) != 0 ? text.Length : 0;
        }
        OpaqueBackground = (settings.Flags & 1) != 0;
        Native = (ZcEdInplaceTextEditor*)NativeHeap.Alloc(this, (ulong)sizeof(ZcEdInplaceTextEditor));
    }

    public HostTextEditorSettings Settings { get; private set; }
    public ZcEdInplaceTextEditor* Native { get; private set; }
    public string Text { get; private set; }
    public int SelectionStart { get; private set; }
    public int SelectionLength { get; private set; }
    public int Columns { get; set; }
    public bool UndoRecordingDisabled { get; set; }
    public bool Wysiwyg { get; set; } = true;
    public bool SpellerEnabled { get; set; } = true;
    public bool CanExitEditor { get; set; } = true;
    public bool ToolbarOptionHidden { get; set; }
    public bool ToolbarHidden { get; set; }
    public bool OpaqueBackground { get; set; }
    public bool RulerHidden { get; set; }
    public bool Annotative { get; set; }
    public bool Highlighted { get; set; }
    public int Alignment { get; set; }
    public uint HighlightColor { get; set; } = 0x0000FFFF;

    public bool CanUndo { get { return m_undo.Count > 0; } }
    public bool CanRedo { get { return m_redo.Count > 0; } }
    public bool CanCopy { get { return SelectionLength > 0; } }
    public bool CanPaste { get { return s_clipboard.Length > 0; } }

    public string Selection
    {
        get { return Text.Substring(SelectionStart, SelectionLength); }
    }

    /// <summary>
    /// Records the text as it is now, as the step that undo goes back to.
    /// </summary>
    public void AddUndoMarker(int type)
    {
        if (UndoRecordingDisabled)
        {
            return;
        }
        Step step = new Step();
        step.Type = type;
        step.Text = Text;
        step.Cursor = SelectionStart + SelectionLength;
        m_undo.Add(step);
        m_redo.Clear();
    }

    /// <summary>
    /// Replaces the selection with the text, which is left unselected with the cursor after it.
    /// </summary>
    public void Insert(string text, int undoType)
    {
        AddUndoMarker(undoType);
        Text = Text.Substring(0, SelectionStart) + text + Text.Substring(SelectionStart + SelectionLength);
        SelectionStart += text.Length;
        SelectionLength = 0;
    }

    /// <summary>
    /// A typed line: a new paragraph when text comes before the cursor.
    /// </summary>
    public void Type(string line)
    {
        Insert((SelectionStart > 0 ? "\\P" : "") + line, 1);
    }

    public bool Undo()
    {
        return Move(m_undo, m_redo);
    }

    public bool Redo()
    {
        return Move(m_redo, m_undo);
    }

    private bool Move(List<Step> from, List<Step> to)
    {
        if (from.Count == 0)
        {
            return false;
        }
        Step step = from[from.Count - 1];
        from.RemoveAt(from.Count - 1);
        Step back = new Step();
        back.Type = step.Type;
        back.Text = Text;
        back.Cursor = SelectionStart + SelectionLength;
        to.Add(back);
        Text = step.Text;
        SelectionStart = Math.Min(step.Cursor, Text.Length);
        SelectionLength = 0;
        return true;
    }

    public bool Copy()
    {
        if (!CanCopy)
        {
            return false;
        }
        s_clipboard = Selection;
        return true;
    }

    public bool Cut()
    {
        if (!Copy())
        {
            return false;
        }
        Insert("", 20);
        return true;
    }

    public bool Paste(bool withoutFormats)
    {
        if (!CanPaste)
        {
            return false;
        }
        Insert(withoutFormats ? WithoutFormats(s_clipboard) : s_clipboard, 19);
        return true;
    }

    /// <summary>
    /// The text without MText format codes; paragraph breaks are kept.
    /// </summary>
    public static string WithoutFormats(string text)
    {
        string plain = Regex.Replace(text, @"\\P", "\n");
        plain = Regex.Replace(plain, @"\\[A-OQ-Za-z][^;\\{}]*;|\\[LlOoKk]|[{}]", "");
        return plain.Replace("\n", "\\P");
    }

    public void ReplaceAll(string find, string replace)
    {
        if (find.Length == 0 || Text.IndexOf(find, StringComparison.Ordinal) < 0)
        {
            return;
        }
        AddUndoMarker(44);
        Text = Text.Replace(find, replace);
        SelectionStart = Math.Min(SelectionStart, Text.Length);
        SelectionLength = 0;
    }

    /// <summary>
    /// Asks on the command line; null at the end of input or on ^C.
    /// </summary>
    public static string Ask(string prompt)
    {
        HostCommandLine.Write(prompt);
        string line = HostCommandLine.ReadLine == null ? null : HostCommandLine.ReadLine();
        return line == "^C" ? null : line;
    }

    /// <summary>
    /// Runs one of the editor's dialogs as a modal host dialog; OK unless it was cancelled.
    /// </summary>
    public int Dialog(string title, Func<bool> body)
    {
        bool ok = true;
        HostApplication.RunModal(() =>
        {
            HostCommandLine.Write("[" + title + "]\n");
            ok = body();
        });
        return (int)(ok ? ErrorStatus.OK : ErrorStatus.InvalidInput);
    }

    /// <summary>
    /// Edits the MText on the command line until an empty line (the text is kept) or ^C (it is
    /// not); false when cancelled.
    /// </summary>
    public bool Run(HostMText mtext)
    {
        HostTextEditor outer = Current;
        Current = this;
        try
        {
            while (true)
            {
                string line = Ask("Text: ");
                if (line == null)
                {
                    return false;
                }
                if (line.Length == 0)
                {
                    if (CanExitEditor)
                    {
                        mtext.Contents = Text;
                        return true;
                    }
                    HostCommandLine.Write("The editor cannot be closed now.\n");
                }
                else if (line.StartsWith("'", StringComparison.Ordinal) && line.Length > 1)
                {
                    HostCommandTable.Command command = HostCommandTable.Instance.Find(line.Substring(1).Trim());
                    if (command == null)
                    {
                        HostCommandLine.Write("Unknown command \"" + line.Substring(1).Trim().ToUpperInvariant() + "\".\n");
                    }
                    else
                    {
                        ((EvnoTec.ZaldeLix.Runtime.CommandInvokeHandler)command.Handler)();
                    }
                }
                else
                {
                    Type(line);
                }
            }
        }
        finally
        {
            Current = outer;
        }
    }
}

public unsafe struct ZcEdInplaceTextEditor
{
    private IntPtr m_state;

    /// <summary>
    /// The kinds of undo step, numbered as the layer's InplaceTextEditor.TextUndoType.
    /// </summary>
    public enum TextUndoType
    {
        kUndoTyping = 1
    }

    private static HostTextEditor Host(ZcEdInplaceTextEditor* p) { return (HostTextEditor)NativeHeap.State(p->m_state); }

    private static int Status(bool ok) { return (int)(ok ? ErrorStatus.OK : ErrorStatus.NotApplicable); }

    /// <summary>
    /// The editor of the running session; null when no MText is being edited.
    /// </summary>
    public static ZcEdInplaceTextEditor* CurrentInplaceTextEditor()
    {
        return HostTextEditor.Current == null ? null : HostTextEditor.Current.Native;
    }

    /// <summary>
    /// Edits the MText in place; Cancelled status (InvalidInput) when the user cancels.
    /// </summary>
    public static int invoke(ZcDbMText* mtext, ZcEdInplaceTextEditorSettings* settings)
    {
        HostTextEditorSettings host = settings == null ? new HostTextEditorSettings() : (HostTextEditorSettings)NativeHeap.State(*(IntPtr*)settings);
        HostMText text = (HostMText)HostRx.State(mtext);
        HostTextEditor editor = new HostTextEditor(host, text.Contents);
        return (int)(editor.Run(text) ? ErrorStatus.OK : ErrorStatus.InvalidInput);
    }

    public static int addUndoMarker(ZcEdInplaceTextEditor* p, TextUndoType type) { Host(p).AddUndoMarker((int)type); return (int)ErrorStatus.OK; }
    public static int copy(ZcEdInplaceTextEditor* p) { return Status(Host(p).Copy()); }
    public static int cut(ZcEdInplaceTextEditor* p) { return Status(Host(p).Cut()); }
    public static int paste(ZcEdInplaceTextEditor* p) { return Status(Host(p).Paste(false)); }
    public static int pasteWithoutFormats(ZcEdInplaceTextEditor* p) { return Status(Host(p).Paste(true)); }
    public static int undo(ZcEdInplaceTextEditor* p) { return Status(Host(p).Undo()); }
    public static int redo(ZcEdInplaceTextEditor* p) { return Status(Host(p).Redo()); }
    public static void drawHightlight(ZcEdInplaceTextEditor* p) { Host(p).Highlighted = true; }
    public static void removeHightlight(ZcEdInplaceTextEditor* p) { Host(p).Highlighted = false; }

    public static int setStaticColumnsWithCount(ZcEdInplaceTextEditor* p, int count)
    {
        if (count < 0)
        {
            return (int)ErrorStatus.InvalidInput;
        }
        Host(p).AddUndoMarker(57);
        Host(p).Columns = count;
        return (int)ErrorStatus.OK;
    }

    public static int columnsDialog(ZcEdInplaceTextEditor* p, int staticColumnCount)
    {
        HostTextEditor editor = Host(p);
        return editor.Dialog("Column Settings", () =>
        {
            string answer = HostTextEditor.Ask("Column count <" + staticColumnCount + ">: ");
            int count = staticColumnCount;
            if (answer == null || (answer.Length > 0 && (!int.TryParse(answer, out count) || count < 0)))
            {
                return false;
            }
            editor.AddUndoMarker(57);
            editor.Columns = count;
            return true;
        });
    }

    public static int fieldDialog(ZcEdInplaceTextEditor* p, ZcDbField* field)
    {
        HostTextEditor editor = Host(p);
        string current = field == null ? "" : field->fieldCode();
        return editor.Dialog("Field", () =>
        {
            string code = HostTextEditor.Ask("Field expression <" + current + ">: ");
            if (code == null)
            {
                return false;
            }
            code = code.Length == 0 ? current : code;
            if (code.Length > 0)
            {
                editor.Insert(code, 24);
            }
            return true;
        });
    }

    public static int findAndReplaceDialog(ZcEdInplaceTextEditor* p)
    {
        HostTextEditor editor = Host(p);
        return editor.Dialog("Find and Replace", () =>
        {
            string find = HostTextEditor.Ask("Find what: ");
            string replace = find == null ? null : HostTextEditor.Ask("Replace with: ");
            if (replace == null)
            {
                return false;
            }
            editor.ReplaceAll(find, replace);
            return true;
        });
    }

    public static int importTextDialog(ZcEdInplaceTextEditor* p)
    {
        HostTextEditor editor = Host(p);
        return editor.Dialog("Select File", () =>
        {
            string fileName = HostTextEditor.Ask("Text file: ");
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName.Trim('"')))
            {
                return false;
            }
            string[] lines = File.ReadAllLines(fileName.Trim('"'));
            editor.Insert(string.Join("\\P", lines), 39);
            return true;
        });
    }

    public static int paragraphDialog(ZcEdInplaceTextEditor* p)
    {
        HostTextEditor editor = Host(p);
        return editor.Dialog("Paragraph", () =>
        {
            string answer = HostTextEditor.Ask("Alignment [Left/Center/Right/Justify/Distribute] <keep>: ");
            if (answer == null)
            {
                return false;
            }
            int alignment = Array.FindIndex(new[] { "L", "C", "R", "J", "D" }, k => answer.ToUpperInvariant().StartsWith(k, StringComparison.Ordinal));
            if (alignment >= 0)
            {
                editor.AddUndoMarker(46);
                editor.Alignment = alignment + 1;
            }
            return true;
        });
    }

    public static int hightlightColorDialog(ZcEdInplaceTextEditor* p)
    {
        HostTextEditor editor = Host(p);
        return editor.Dialog("Select Color", () =>
        {
            string answer = HostTextEditor.Ask("Highlight color (red,green,blue) <keep>: ");
            if (answer == null)
            {
                return false;
            }
            string[] parts = answer.Split(',');
            byte r, g, b;
            if (parts.Length == 3 && byte.TryParse(parts[0].Trim(), out r) && byte.TryParse(parts[1].Trim(), out g) && byte.TryParse(parts[2].Trim(), out b))
            {
                editor.HighlightColor = (uint)(r | g << 8 | b << 16);
            }
            return true;
        });
    }

    /// <summary>
    /// Dialogs that only show information or settings the stand-in does not keep: shown until the
    /// user closes them.
    /// </summary>
    private static int InformationDialog(ZcEdInplaceTextEditor* p, string title)
    {
        return Host(p).Dialog(title, () => HostTextEditor.Ask("Press Enter to close: ") != null);
    }

    public static int helpDialog(ZcEdInplaceTextEditor* p) { return InformationDialog(p, "Help"); }
    public static int newFeatureWorkShop(ZcEdInplaceTextEditor* p) { return InformationDialog(p, "New Feature Workshop"); }
    public static int spellDictionaryDialog(ZcEdInplaceTextEditor* p) { return InformationDialog(p, "Dictionaries"); }
    public static int spellSettingDialog(ZcEdInplaceTextEditor* p) { return InformationDialog(p, "Check Spelling Settings"); }
    public static int stackPropertyDialog(ZcEdInplaceTextEditor* p) { return InformationDialog(p, "Stack Properties"); }
    public static int wipeoutDialog(ZcEdInplaceTextEditor* p) { return InformationDialog(p, "Background Mask"); }

    /// <summary>
    /// The character map: the character typed is inserted.
    /// </summary>
    public static void otherSymbol(ZcEdInplaceTextEditor* p)
    {
        HostTextEditor editor = Host(p);
        editor.Dialog("Character Map", () =>
        {
            string symbol = HostTextEditor.Ask("Character: ");
            if (string.IsNullOrEmpty(symbol))
            {
                return false;
            }
            editor.Insert(symbol, 27);
            return true;
        });
    }

    public static bool get_canPaste(ZcEdInplaceTextEditor* p) { return Host(p).CanPaste; }
    public static bool get_canCopy(ZcEdInplaceTextEditor* p) { return Host(p).CanCopy; }
    public static bool get_canCut(ZcEdInplaceTextEditor* p) { return Host(p).CanCopy; }
    public static bool get_canUndo(ZcEdInplaceTextEditor* p) { return Host(p).CanUndo; }
    public static bool get_canRedo(ZcEdInplaceTextEditor* p) { return Host(p).CanRedo; }
    public static bool get_undoRecordingDisabled(ZcEdInplaceTextEditor* p) { return Host(p).UndoRecordingDisabled; }
    public static int set_undoRecordingDisabled(ZcEdInplaceTextEditor* p, bool value) { Host(p).UndoRecordingDisabled = value; return (int)ErrorStatus.OK; }
    public static bool get_wysiwyg(ZcEdInplaceTextEditor* p) { return Host(p).Wysiwyg; }
    public static void toggleWysiwyg(ZcEdInplaceTextEditor* p) { Host(p).Wysiwyg = !Host(p).Wysiwyg; }
    public static bool get_spellerEnabled(ZcEdInplaceTextEditor* p) { return Host(p).SpellerEnabled; }
    public static void toggleSpeller(ZcEdInplaceTextEditor* p) { Host(p).SpellerEnabled = !Host(p).SpellerEnabled; }
    public static EvnoTec.ZaldeLix.DatabaseServices.TextEditorParagraph.AlignmentType get_alignmeng(ZcEdInplaceTextEditor* p) { return (EvnoTec.ZaldeLix.DatabaseServices.TextEditorParagraph.AlignmentType)Host(p).Alignment; }

    /// <summary>
    /// The colour of the layer the MText is on: the stand-in's MText are on layer 0, white.
    /// </summary>
    public static uint get_layerColor(ZcEdInplaceTextEditor* p) { return 0x00FFFFFF; }
    public static bool get_canExitEditor(ZcEdInplaceTextEditor* p) { return Host(p).CanExitEditor; }
    public static void set_canExitEditor(ZcEdInplaceTextEditor* p, bool value) { Host(p).CanExitEditor = value; }
    public static bool get_toolbarOptionHidden(ZcEdInplaceTextEditor* p) { return Host(p).ToolbarOptionHidden; }
    public static void set_toolbarOptionHidden(ZcEdInplaceTextEditor* p, bool value) { Host(p).ToolbarOptionHidden = value; }
    public static bool get_toolbarHidden(ZcEdInplaceTextEditor* p) { return Host(p).ToolbarHidden; }
    public static void set_toolbarHidden(ZcEdInplaceTextEditor* p, bool value) { Host(p).ToolbarHidden = value; }
    public static bool get_forcedOpaqueBackground(ZcEdInplaceTextEditor* p) { return (Host(p).Settings.Flags & 1) != 0; }
    public static bool get_opaqueBackground(ZcEdInplaceTextEditor* p) { return Host(p).OpaqueBackground; }
    public static void set_opaqueBackground(ZcEdInplaceTextEditor* p, bool value) { Host(p).OpaqueBackground = value || get_forcedOpaqueBackground(p); }
    public static bool get_rulerHidden(ZcEdInplaceTextEditor* p) { return Host(p).RulerHidden; }
    public static void set_rulerHidden(ZcEdInplaceTextEditor* p, bool value) { Host(p).RulerHidden = value; }
    public static bool get_RulerSupported(ZcEdInplaceTextEditor* p) { return !Host(p).Settings.SimpleMText; }
    public static bool get_paragraphSupported(ZcEdInplaceTextEditor* p) { return !Host(p).Settings.SimpleMText; }
    public static bool get_multiAttribute(ZcEdInplaceTextEditor* p) { return Host(p).Settings.Type == 2; }
    public static bool get_tableCell(ZcEdInplaceTextEditor* p) { return Host(p).Settings.Type == 1; }
    public static bool get_simpleMText(ZcEdInplaceTextEditor* p) { return Host(p).Settings.SimpleMText; }

    /// <summary>
    /// True when the editor holds any text.
    /// </summary>
    public static bool get_text(ZcEdInplaceTextEditor* p) { return Host(p).Text.Length > 0; }
    public static bool get_annotative(ZcEdInplaceTextEditor* p) { return Host(p).Annotative; }

    public static int set_annotative(ZcEdInplaceTextEditor* p, bool value)
    {
        if (Host(p).Settings.Type != 0)
        {
            return (int)ErrorStatus.NotApplicable;
        }
        Host(p).AddUndoMarker(58);
        Host(p).Annotative = value;
        return (int)ErrorStatus.OK;
    }
}
