// Stand-in for the host's drawing database as the command line's object selection sees it: the
// entities of each open drawing, each with its handle, the point it is picked at, and its DXF data
// (type code and value pairs, for selection filters).
using System;
using System.Collections.Generic;
using System.Globalization;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;

internal sealed unsafe class HostEntity
{
    public HostEntity(HostDocument document, long handle, Point3d position, TypedValue[] values)
    {
        Document = document;
        Handle = handle;
        Position = position;
        Values = values ?? new TypedValue[0];
        Id = new ObjectId((IntPtr)NativeHeap.Alloc(this, 8));
    }

    public HostDocument Document { get; }
    public long Handle { get; }
    public Point3d Position { get; set; }
    public TypedValue[] Values { get; set; }
    public ObjectId Id { get; }
    public bool IsErased { get; set; }
}

internal static class HostEntities
{
    private static readonly List<HostEntity> s_entities = new List<HostEntity>();

    /// <summary>
    /// A new entity of the document; its handle must be new in that document.
    /// </summary>
    public static HostEntity Add(HostDocument document, long handle, Point3d position, TypedValue[] values)
    {
        if (FindByHandle(document, handle) != null)
        {
            throw new ArgumentException("handle");
        }
        HostEntity entity = new HostEntity(document, handle, position, values);
        s_entities.Add(entity);
        return entity;
    }

    /// <summary>
    /// The entities of the document that are not erased, in the order they were added.
    /// </summary>
    public static List<HostEntity> Of(HostDocument document)
    {
        return s_entities.FindAll(e => e.Document == document && !e.IsErased);
    }

    public static HostEntity FindByHandle(HostDocument document, long handle)
    {
        return s_entities.Find(e => e.Document == document && e.Handle == handle && !e.IsErased);
    }

    /// <summary>
    /// The handle is typed in hexadecimal, as the CAD shows it.
    /// </summary>
    public static HostEntity FindByHandle(HostDocument document, string handle)
    {
        long value;
        if (!long.TryParse(handle, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
        {
            return null;
        }
        return FindByHandle(document, value);
    }

    /// <summary>
    /// The entity an id of this table names; null for any other id.
    /// </summary>
    public static HostEntity FromId(ObjectId id)
    {
        return s_entities.Find(e => e.Id == id);
    }
}
