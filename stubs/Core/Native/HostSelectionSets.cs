// Stand-in for the host CAD's selection sets: the sets its command-line selection functions create,
// known by a name number, each entry an object with how it was selected; each document's pickfirst
// (implied) selection, and its previous selection.
using System.Collections.Generic;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;

/// <summary>
/// A point that tells how an object was selected: the line through it in the direction (the view's
/// for a pick, a polygon's corner, or where a fence crossed the object).
/// </summary>
internal struct HostPickPoint
{
    public HostPickPoint(Point3d point)
    {
        Kind = 0;
        Point = point;
        Direction = new Vector3d(0.0, 0.0, -1.0);
    }

    /// <summary>
    /// 0 infinite line, 1 ray, 2 line segment.
    /// </summary>
    public int Kind;
    public Point3d Point;
    public Vector3d Direction;
}

/// <summary>
/// One entry of a selection: the object, the selection method (the layer's SelectionMethod values:
/// 0 by name, 1 pick, 2 window, 3 crossing, 4 fence), its points, and for the ":N" mode the nested
/// entity under the pick with its containers and their transform.
/// </summary>
internal sealed class HostSelected
{
    public HostSelected(ObjectId id, int method)
    {
        Id = id;
        Method = method;
    }

    public ObjectId Id;
    public int Method;
    public readonly List<HostPickPoint> Points = new List<HostPickPoint>();
    public bool HasDetails;
    public Matrix3d DetailsTransform = Matrix3d.Identity;
    public ObjectId[] DetailsContainers = new ObjectId[0];
}

internal static class HostSelectionSets
{
    private static readonly Dictionary<long, List<HostSelected>> s_sets = new Dictionary<long, List<HostSelected>>();
    private static readonly Dictionary<HostDocument, ObjectId[]> s_pickFirst = new Dictionary<HostDocument, ObjectId[]>();
    private static readonly Dictionary<HostDocument, ObjectId[]> s_previous = new Dictionary<HostDocument, ObjectId[]>();
    private static long s_lastName;

    /// <summary>
    /// A new set holding the ids, without duplicates, selected by name; its name number is never 0.
    /// </summary>
    public static long Create(IEnumerable<ObjectId> ids)
    {
        List<HostSelected> set = new List<HostSelected>();
        foreach (ObjectId id in ids)
        {
            if (!set.Exists(e => e.Id == id))
            {
                set.Add(new HostSelected(id, 0));
            }
        }
        return Create(set);
    }

    /// <summary>
    /// A new set of the entries as they are.
    /// </summary>
    public static long Create(List<HostSelected> entries)
    {
        s_lastName++;
        s_sets.Add(s_lastName, new List<HostSelected>(entries));
        return s_lastName;
    }

    /// <summary>
    /// A copy of the set's ids in the order they were added; null for a name that names no set.
    /// </summary>
    public static List<ObjectId> Get(long name)
    {
        List<HostSelected> set;
        return s_sets.TryGetValue(name, out set) ? set.ConvertAll(e => e.Id) : null;
    }

    public static List<HostSelected> GetEntries(long name)
    {
        List<HostSelected> set;
        return s_sets.TryGetValue(name, out set) ? set : null;
    }

    /// <summary>
    /// Adds the id to the set unless it is there; false for a name that names no set.
    /// </summary>
    public static bool Add(long name, ObjectId id)
    {
        List<HostSelected> set;
        if (!s_sets.TryGetValue(name, out set))
        {
            return false;
        }
        if (!set.Exists(e => e.Id == id))
        {
            set.Add(new HostSelected(id, 0));
        }
        return true;
    }

    public static bool Free(long name)
    {
        return s_sets.Remove(name);
    }

    public static int Count
    {
        get { return s_sets.Count; }
    }

    public static ObjectId[] GetPickFirst(HostDocument document)
    {
        ObjectId[] ids;
        return document != null && s_pickFirst.TryGetValue(document, out ids) ? (ObjectId[])ids.Clone() : new ObjectId[0];
    }

    /// <summary>
    /// An empty or null set clears the document's pickfirst selection; a change is notified to the
    /// document.
    /// </summary>
    public static void SetPickFirst(HostDocument document, ObjectId[] ids)
    {
        if (document != null && !System.Linq.Enumerable.SequenceEqual(GetPickFirst(document), ids ?? new ObjectId[0]))
        {
            SetPickFirstSilently(document, ids);
            document.OnImpliedSelectionChanged();
            return;
        }
        SetPickFirstSilently(document, ids);
    }

    private static void SetPickFirstSilently(HostDocument document, ObjectId[] ids)
    {
        if (ids == null || ids.Length == 0)
        {
            s_pickFirst.Remove(document);
        }
        else
        {
            s_pickFirst[document] = (ObjectId[])ids.Clone();
        }
    }

    /// <summary>
    /// The objects the document's last selection selected.
    /// </summary>
    public static ObjectId[] GetPrevious(HostDocument document)
    {
        ObjectId[] ids;
        return document != null && s_previous.TryGetValue(document, out ids) ? (ObjectId[])ids.Clone() : new ObjectId[0];
    }

    public static void SetPrevious(HostDocument document, ObjectId[] ids)
    {
        s_previous[document] = (ObjectId[])ids.Clone();
    }
}
