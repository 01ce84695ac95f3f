// Stand-in for the host CAD's selection sets: the sets its command-line selection functions create,
// known by a name number, and each document's pickfirst (implied) selection.
using System.Collections.Generic;
using EvnoTec.ZaldeLix.DatabaseServices;

internal static class HostSelectionSets
{
    private static readonly Dictionary<long, List<ObjectId>> s_sets = new Dictionary<long, List<ObjectId>>();
    private static readonly Dictionary<HostDocument, ObjectId[]> s_pickFirst = new Dictionary<HostDocument, ObjectId[]>();
    private static long s_lastName;

    /// <summary>
    /// A new set holding the ids, without duplicates; its name number is never 0.
    /// </summary>
    public static long Create(IEnumerable<ObjectId> ids)
    {
        List<ObjectId> set = new List<ObjectId>();
        foreach (ObjectId id in ids)
        {
            if (!set.Contains(id))
            {
                set.Add(id);
            }
        }
        s_lastName++;
        s_sets.Add(s_lastName, set);
        return s_lastName;
    }

    /// <summary>
    /// The set's ids in the order they were added; null for a name that names no set.
    /// </summary>
    public static List<ObjectId> Get(long name)
    {
        List<ObjectId> set;
        return s_sets.TryGetValue(name, out set) ? set : null;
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
}
