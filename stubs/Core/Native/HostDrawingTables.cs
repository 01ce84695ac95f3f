// Stand-in for the named tables of the host's drawing database that the host's dialogs offer: the
// linetypes (a new drawing has ByBlock, ByLayer and Continuous) and the named plot styles (Normal),
// kept for each database; and the drawing's other named tables (text, dimension, multileader and
// table styles, views, UCSs, visual styles, layer states) with the current entry of each.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.DatabaseServices;

internal sealed unsafe class HostLinetype
{
    public HostLinetype(string name, string description)
    {
        Name = name;
        Description = description;
        Id = new ObjectId((IntPtr)NativeHeap.Alloc(this, 8));
    }

    public string Name { get; private set; }
    public string Description { get; private set; }
    public ObjectId Id { get; private set; }
}

internal sealed class HostDrawingTables
{
    private static readonly ConditionalWeakTable<Database, HostDrawingTables> s_tables = new ConditionalWeakTable<Database, HostDrawingTables>();

    private HostDrawingTables()
    {
        Linetypes = new List<HostLinetype>
        {
            new HostLinetype("ByBlock", ""),
            new HostLinetype("ByLayer", ""),
            new HostLinetype("Continuous", "Solid line")
        };
        PlotStyles = new List<string> { "Normal" };
        Named = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase)
        {
            { "TextStyles", new List<string> { "Standard" } },
            { "DimensionStyles", new List<string> { "Standard" } },
            { "MLeaderStyles", new List<string> { "Standard" } },
            { "TableStyles", new List<string> { "Standard" } },
            { "Views", new List<string>() },
            { "UCSs", new List<string>() },
            { "VisualStyles", new List<string> { "2dWireframe", "Wireframe", "Hidden", "Realistic", "Conceptual" } },
            { "LayerStates", new List<string>() },
        };
        Current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Linetypes", "ByLayer" },
            { "PlotStyles", "Normal" },
            { "LineWeights", "ByLayer" },
            { "TextStyles", "Standard" },
            { "DimensionStyles", "Standard" },
            { "MLeaderStyles", "Standard" },
            { "TableStyles", "Standard" },
            { "VisualStyles", "2dWireframe" },
        };
    }

    public static HostDrawingTables Of(Database database)
    {
        return s_tables.GetValue(database, d => new HostDrawingTables());
    }

    public List<HostLinetype> Linetypes { get; private set; }
    public List<string> PlotStyles { get; private set; }

    /// <summary>
    /// The other named tables of the drawing, by the ribbon's collection name (TextStyles,
    /// DimensionStyles, MLeaderStyles, TableStyles, Views, UCSs, VisualStyles, LayerStates).
    /// </summary>
    public Dictionary<string, List<string>> Named { get; private set; }

    /// <summary>
    /// The drawing's current entry of each table, by the same names (and Linetypes, PlotStyles,
    /// LineWeights).
    /// </summary>
    public Dictionary<string, string> Current { get; private set; }
}
