// Stand-ins for the host CAD's functions that the ribbon's data layer calls: result buffers for
// the system-variable bindings, the point cloud's runtime class, the product's name and icon, and
// the help system's context stack.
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
