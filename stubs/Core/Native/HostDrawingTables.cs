// Stand-in for the named tables of the host's drawing database that the host's dialogs offer: the
// linetypes (a new drawing has ByBlock, ByLayer and Continuous) and the named plot styles (Normal),
// kept for each database.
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
    }

    public static HostDrawingTables Of(Database database)
    {
        return s_tables.GetValue(database, d => new HostDrawingTables());
    }

    public List<HostLinetype> Linetypes { get; private set; }
    public List<string> PlotStyles { get; private set; }
}
