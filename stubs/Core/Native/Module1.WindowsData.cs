// Stand-ins for the host CAD's functions that the ribbon's data layer calls: result buffers for
// the system-variable bindings, the named entries of the drawing's tables (the combos), the
// selection's transparency, the in-place text editor's actions, the pickfirst set, a document's
// window, command posting, the product's name, icon and OEM resource file, the block editor's
// visibility states, the point clouds' display settings and runtime class, and the help system's
// context stack.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.DatabaseServices;

internal unsafe partial class Module1
{
    private static readonly Stack<string> s_helpContexts = new Stack<string>();

    /// <summary>
    /// A result buffer of one value of the given type (5019 = none yet).
    /// </summary>
    internal static resbuf* zcutNewRb(int type)
    {
        return resbuf.Create(new TypedValue[] { new TypedValue(type) });
    }

    internal static ZcRxClass* PointCloud()
    {
        return (ZcRxClass*)EvnoTec.ZaldeLix.Runtime.RXObject.GetClass(typeof(PointCloudEx)).UnmanagedObject.ToPointer();
    }

    internal static char* GetOemProductName()
    {
        return (char*)Marshal.StringToHGlobalUni(System.Windows.Forms.Application.ProductName).ToPointer();
    }

    internal static void* GetOemAppIcon(bool bigIcon)
    {
        return System.Drawing.SystemIcons.Application.Handle.ToPointer();
    }

    internal static void PushHelpContext(string context)
    {
        s_helpContexts.Push(context);
    }

    internal static void zcedPopHelpContext()
    {
        if (s_helpContexts.Count > 0)
        {
            s_helpContexts.Pop();
        }
    }

    /// <summary>
    /// Opens help at the current context.
    /// </summary>
    internal static void zcadInvokeHelp()
    {
        HostCommandLine.Write("\nHelp: " + (s_helpContexts.Count > 0 ? s_helpContexts.Peek() : "Contents") + "\n");
    }
}

internal unsafe partial class Module1
{
    /// <summary>
    /// The names in one of the drawing's tables, by the ribbon's collection name, and the current
    /// one: layers (current: the database's current layer), linetypes, lineweights, plot styles and
    /// the other named tables.
    /// </summary>
    internal static string[] zcdbGetNamedEntries(Database database, string table, out string current)
    {
        HostDrawingTables tables = HostDrawingTables.Of(database);
        List<string> names = new List<string>();
        current = null;
        tables.Current.TryGetValue(table, out current);
        switch (table)
        {
            case "Layers":
                using (Transaction tr = database.TransactionManager.StartTransaction())
                {
                    LayerTable layers = (LayerTable)tr.GetObject(database.LayerTableId, OpenMode.ForRead);
                    foreach (ObjectId id in layers)
                    {
                        names.Add(((LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Name);
                    }
                    current = ((LayerTableRecord)tr.GetObject(database.Clayer, OpenMode.ForRead)).Name;
                    tr.Commit();
                }
                break;
            case "Linetypes":
                foreach (HostLinetype linetype in tables.Linetypes)
                {
                    names.Add(linetype.Name);
                }
                break;
            case "PlotStyles":
                names.AddRange(tables.PlotStyles);
                break;
            case "LineWeights":
                LineWeightConverter converter = new LineWeightConverter();
                foreach (LineWeight weight in Enum.GetValues(typeof(LineWeight)))
                {
                    names.Add(converter.ConvertToString(weight));
                }
                break;
            default:
                List<string> entries;
                if (tables.Named.TryGetValue(table, out entries))
                {
                    names.AddRange(entries);
                }
                break;
        }
        return names.ToArray();
    }
}

internal unsafe partial class Module1
{
    /// <summary>
    /// The transparency of each entity that has one set (others are ByLayer).
    /// </summary>
    private static readonly Dictionary<ObjectId, EvnoTec.ZaldeLix.Colors.Transparency> s_transparencies = new Dictionary<ObjectId, EvnoTec.ZaldeLix.Colors.Transparency>();

    private static ObjectId[] ActivePickFirst()
    {
        HostDocument document = HostDocumentManager.Instance.Active;
        return document == null ? new ObjectId[0] : HostSelectionSets.GetPickFirst(document);
    }

    /// <summary>
    /// The method shared by the active document's pickfirst objects (0 ByLayer, 1 ByBlock, 2 alpha
    /// given in alpha), or -1 when they differ or nothing is selected.
    /// </summary>
    internal static int zcGetSelectionTransparency(ref int alpha)
    {
        EvnoTec.ZaldeLix.Colors.Transparency shared = null;
        ObjectId[] ids = ActivePickFirst();
        foreach (ObjectId id in ids)
        {
            EvnoTec.ZaldeLix.Colors.Transparency transparency;
            if (!s_transparencies.TryGetValue(id, out transparency))
                transparency = new EvnoTec.ZaldeLix.Colors.Transparency();
            if (shared != null && !shared.Equals(transparency))
                return -1;
            shared = transparency;
        }
        if (shared == null)
            return -1;
        alpha = shared.Alpha;
        return (int)shared.Method;
    }

    internal static void zcSetSelectionTransparency(EvnoTec.ZaldeLix.Colors.Transparency transparency)
    {
        foreach (ObjectId id in ActivePickFirst())
        {
            s_transparencies[id] = transparency;
        }
    }
}

/// <summary>
/// The in-place text editor's actions that the ribbon's MText tab runs on the editor of the
/// running session (none when no MText is being edited).
/// </summary>
internal unsafe partial class Module1
{
    private static readonly string[] s_symbols = { "%%d", "%%p", "%%c", "\\U+2248", "\\U+2220" };

    internal static void zcIpeEdit(string action, int value)
    {
        HostTextEditor editor = HostTextEditor.Current;
        if (editor == null)
        {
            return;
        }
        ZcEdInplaceTextEditor* p = editor.Native;
        switch (action)
        {
            case "undo": editor.Undo(); break;
            case "redo": editor.Redo(); break;
            case "copy": editor.Copy(); break;
            case "cut": editor.Cut(); break;
            case "specialPaste": editor.Paste(value != 0); break;
            case "combineParagraphs": editor.Insert(editor.Selection.Replace("\\P", " "), 1); break;
            case "upperCase": editor.Insert(editor.Selection.ToUpperInvariant(), 1); break;
            case "lowerCase": editor.Insert(editor.Selection.ToLowerInvariant(), 1); break;
            case "removeCharacterFormatting":
            case "removeAllFormatting": editor.Insert(HostTextEditor.WithoutFormats(editor.Selection), 1); break;
            case "symbol": editor.Insert(value >= 0 && value < s_symbols.Length ? s_symbols[value] : "\\U+" + value.ToString("X4"), 1); break;
            case "spellSettings": ZcEdInplaceTextEditor.spellSettingDialog(p); break;
            case "spellDictionary": ZcEdInplaceTextEditor.spellDictionaryDialog(p); break;
            case "field": ZcEdInplaceTextEditor.fieldDialog(p, null); break;
            case "importText": ZcEdInplaceTextEditor.importTextDialog(p); break;
            case "findAndReplace": ZcEdInplaceTextEditor.findAndReplaceDialog(p); break;
            case "paragraphDialog": ZcEdInplaceTextEditor.paragraphDialog(p); break;
            case "background": ZcEdInplaceTextEditor.wipeoutDialog(p); break;
            case "numberingRestart": editor.Formats["numberingStart"] = 1; break;
            case "numberingContinue": editor.Formats.Remove("numberingStart"); break;
            case "increaseIndent":
            case "decreaseIndent":
                int indent;
                editor.Formats.TryGetValue("indent", out indent);
                editor.Formats["indent"] = Math.Max(0, indent + (action == "increaseIndent" ? 1 : -1));
                break;
            case "removeParagraphFormatting":
                editor.Formats.Remove("numbering");
                editor.Formats.Remove("indent");
                editor.Formats.Remove("paragraphIndent");
                break;
            default: editor.Formats[action] = value; break;
        }
    }

    /// <summary>
    /// Static columns with a count, dynamic columns, no columns (0) or the columns dialog (6).
    /// </summary>
    internal static void zcIpeColumns(int value, bool staticHorizon, bool isStatic)
    {
        HostTextEditor editor = HostTextEditor.Current;
        if (editor == null)
        {
            return;
        }
        if (value == 6)
            ZcEdInplaceTextEditor.columnsDialog(editor.Native, editor.Columns);
        else if (staticHorizon || isStatic)
            ZcEdInplaceTextEditor.setStaticColumnsWithCount(editor.Native, value);
        else
            editor.Columns = value;
    }

    internal static bool zcIpeIsFullMText()
    {
        return HostTextEditor.Current != null && !HostTextEditor.Current.Settings.SimpleMText;
    }

    internal static bool zcIpeIsColumnForbidden()
    {
        return HostTextEditor.Current == null || HostTextEditor.Current.Settings.Type != 0;
    }

    /// <summary>
    /// Objects are in a long transaction while a block reference is being edited in place.
    /// </summary>
    internal static bool zcIsObjectInLongTransaction(ObjectId id)
    {
        return HostLongTransactions.Current != null;
    }

    internal static void DeleteObject(IntPtr gdiObject)
    {
    }
}

/// <summary>
/// A point cloud's display settings as the host keeps them.
/// </summary>
internal sealed class HostPointCloudSettings
{
    public int Lod = 10;
    public int PointSize = 2;
    public int Stylization;
    public bool CropShow = true;
    public bool CroppingInvert;
    public List<string> CropStates = new List<string>();
    public int CurrentCropState = -1;
    public string ColorScheme = "";
}

/// <summary>
/// The host's document windows, command posting, OEM resources, block editor visibility states
/// and point clouds as the ribbon's data layer reaches them.
/// </summary>
internal unsafe partial class Module1
{
    private static readonly Dictionary<ObjectId, HostPointCloudSettings> s_pointClouds = new Dictionary<ObjectId, HostPointCloudSettings>();

    internal static HostPointCloudSettings zcGetPointCloudSettings(ObjectId id)
    {
        HostPointCloudSettings settings;
        if (!s_pointClouds.TryGetValue(id, out settings))
            s_pointClouds[id] = settings = new HostPointCloudSettings();
        return settings;
    }

    internal static CWnd* zcGetDocumentWindow(ZcApDocument* doc)
    {
        HostDocument document = (HostDocument)NativeHeap.State(*(IntPtr*)doc);
        foreach (HostDocWindow window in HostDocWindows.Instance.Windows)
        {
            if (window.Document == document)
                return (CWnd*)window.Native;
        }
        return null;
    }

    /// <summary>
    /// The document's pickfirst objects (those picked before a command), read without a prompt.
    /// </summary>
    internal static ObjectId[] zcedSSGetFirstIds(ZcApDocument* doc)
    {
        return HostSelectionSets.GetPickFirst((HostDocument)NativeHeap.State(*(IntPtr*)doc));
    }

    internal static void zcPostCommandLine(string line)
    {
        HostCommandLine.Post(line);
    }

    internal static string zcGetOemResourceFile()
    {
        return "";
    }

    /// <summary>
    /// The visibility states of the block open in the block editor (null: none).
    /// </summary>
    internal static List<string> zcbeGetVisibilityStates(out int current)
    {
        return HostBlockEditor.States(out current);
    }

    internal static void zcbeSetCurrentVisibilityState(string name)
    {
        HostBlockEditor.SetCurrent(name);
    }
}
