// Stand-in for the host CAD's object selection at the command line: entity prompts and ssget.
// A typed answer picks an entity by its handle (hexadecimal) or by a point on it (see
// HostEntities.Pick). While selecting, each line is a handle, a point, a keyword of the options, one
// of the CAD's selection keywords (Window, Crossing, WPolygon, CPolygon, Fence, ALL, Last,
// Previous, Remove, Add), or Enter to end; a point on nothing starts a window to a second corner
// (left to right a window, right to left a crossing). Selection filters test the entities' DXF data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Geometry;

/// <summary>
/// The state of a native selection-set service: the objects a selection is about to add (or
/// remove), which the SelectionAdded (SelectionRemoved) handlers may change.
/// </summary>
internal sealed unsafe class HostSelectionService
{
    public HostSelectionService(HostPrompt prompt, List<HostSelected> changed, int flags)
    {
        Prompt = prompt;
        Changed = changed;
        Flags = flags;
        Native = (ZcEdSelectionSetService*)NativeHeap.Alloc(this, (ulong)sizeof(ZcEdSelectionSetService));
    }

    public HostPrompt Prompt { get; }
    public List<HostSelected> Changed { get; }
    public int Flags { get; }
    public ZcEdSelectionSetService* Native { get; }

    public void Free()
    {
        NativeHeap.Free(Native);
    }
}

/// <summary>
/// The native selection-set service handed to the selection notifications.
/// </summary>
public unsafe struct ZcEdSelectionSetService
{
    private IntPtr m_state;

    internal HostSelectionService Host { get { return (HostSelectionService)NativeHeap.State(m_state); } }

    /// <summary>
    /// Takes the object at the index out of those being added; eOk, or eInvalidIndex.
    /// </summary>
    public int remove(int index)
    {
        List<HostSelected> changed = Host.Changed;
        if (index < 0 || index >= changed.Count)
        {
            return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput;
        }
        changed.RemoveAt(index);
        return 0;
    }

    /// <summary>
    /// Adds the entity the name names to those being added, as selected by name; with
    /// checkIsLocked an entity on a locked layer is refused, with checkIsInCurrentSpace one that
    /// is not in the current space. Without duplicates allowed, one already selected or being added
    /// is not added again.
    /// </summary>
    public int add(long* entityName, bool checkIsLocked, bool checkIsInCurrentSpace)
    {
        Entity entity = HostEntities.FromId(new ObjectId((IntPtr)entityName[0]));
        if (entity == null || entity.IsErased)
        {
            return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput;
        }
        if ((checkIsLocked && HostEntities.IsOnLockedLayer(entity)) || (checkIsInCurrentSpace && HostEntities.TopLevel(entity) != entity))
        {
            return (int)EvnoTec.ZaldeLix.Runtime.ErrorStatus.InvalidInput;
        }
        if ((Host.Flags & (int)SelectionFlags.Duplicates) == 0 && (Host.Prompt.Entries.Exists(e => e.Id == entity.ObjectId) || Host.Changed.Exists(e => e.Id == entity.ObjectId)))
        {
            return 0;
        }
        Host.Changed.Add(new HostSelected(entity.ObjectId, 0));
        return 0;
    }
}

internal static partial class HostEditor
{
    private const int SelectByName = 0;
    private const int SelectByPick = 1;
    private const int SelectByWindow = 2;
    private const int SelectByCrossing = 3;
    private const int SelectByFence = 4;

    #region entity prompts
    /// <summary>
    /// An entity, by its handle or by a point on it. The entity prompt gives the entity of the
    /// current space (a block reference for a point on its block or attributes); the nested one the
    /// entity under the point inside the references, with the references (innermost first) and the
    /// transform from its block to the drawing. An entity given by handle is given itself, without
    /// containers; its picked point is its first point.
    /// </summary>
    public static int GetEntity(HostPromptKind kind, string message, out ObjectId entity, out Point3d pickedPoint, out Matrix3d transform, out ObjectId[] containers)
    {
        HostPrompt prompt = Begin(kind, message);
        Start(prompt);
        bool nested = kind == HostPromptKind.NestedEntity;
        int status = Ask(prompt, text =>
        {
            Point3d point;
            if (TryParsePoint(text, out point))
            {
                if (!FilterPoint(prompt, point))
                {
                    return "";
                }
                List<HostPick> picks = HostEntities.Pick(prompt.Document, point);
                if (picks.Count == 0)
                {
                    return "\n*Invalid selection*\n";
                }
                HostPick pick = picks[0];
                prompt.Entity = nested ? pick.Innermost.ObjectId : pick.TopLevel.ObjectId;
                prompt.Transform = nested ? pick.Transform : Matrix3d.Identity;
                prompt.Containers = nested ? pick.Containers : new ObjectId[0];
                prompt.PickedPoint = point;
                return null;
            }
            Entity named = HostEntities.FindByHandle(prompt.Document, text);
            Entity found = named == null || nested ? named : HostEntities.TopLevel(named);
            if (found == null)
            {
                return "\n*Invalid selection*\n";
            }
            prompt.Entity = found.ObjectId;
            prompt.PickedPoint = named.HandlePickPoint;
            return null;
        });
        if (status == RTNORM)
        {
            LastPoint = prompt.PickedPoint;
        }
        else
        {
            prompt.Entity = ObjectId.Null;
        }
        entity = prompt.Entity;
        pickedPoint = prompt.PickedPoint;
        transform = prompt.Transform;
        containers = prompt.Containers;
        return End(prompt, status);
    }
    #endregion

    #region selection
    /// <summary>
    /// Selects objects into a new selection set. The mode's leading letters choose a selection
    /// without the user: "X" all (also on layers off or frozen), "W" inside and "C" crossing the
    /// window of two points, "WP" inside and "CP" crossing a polygon, "F" crossing a fence, "I" the
    /// pickfirst set, "L" the last entity, "P" the previous selection. Without letters the user
    /// selects (see the file's comment). Of the ":" codes, ":S" ends after one selection, ":D"
    /// allows duplicates, ":E" takes everything in the aperture of a pick, ":L" refuses objects on
    /// locked layers, ":N" keeps the nested entity under each pick. "+x" codes offer only the
    /// selection keywords they name (a minimal list), "-x" codes take keywords away from the full
    /// list. Only objects that pass the filter are selected. An empty selection is an error.
    /// </summary>
    public static int Select(string mode, string messageForAdding, string messageForRemoval, string keywords, Point3d[] points, TypedValue[] filter,
        SelectionTextInputEventHandler keywordInput, SelectionTextInputEventHandler unknownInput, out long selectionSet)
    {
        HostPrompt prompt = Begin(HostPromptKind.Selection, messageForAdding ?? "Select objects: ");
        prompt.SelectionMode = mode ?? "";
        prompt.SelectionPoints = points ?? new Point3d[0];
        prompt.Filter = filter;
        prompt.Keywords = keywords ?? "";
        prompt.MessageForRemoval = messageForRemoval ?? "Remove objects: ";
        Start(prompt);

        string letters = Regex.Match(prompt.SelectionMode, "^[A-Za-z]*").Value.ToUpperInvariant();
        int status;
        if (letters.Length == 0)
        {
            status = SelectInteractively(prompt, keywordInput, unknownInput);
        }
        else
        {
            List<HostSelected> found = Candidates(prompt, letters, prompt.SelectionPoints);
            if (found == null)
            {
                status = RTERROR;
            }
            else
            {
                AddSelected(prompt, found, letters == "I" ? (int)SelectionFlags.PickfirstSet : letters == "P" ? (int)SelectionFlags.PreviousSet : 0, false);
                status = RTNORM;
            }
        }
        if (status == RTNORM && prompt.Entries.Count == 0)
        {
            status = RTERROR;
        }
        selectionSet = 0;
        if (status == RTNORM)
        {
            selectionSet = HostSelectionSets.Create(prompt.Entries);
            HostSelectionSets.SetPrevious(prompt.Document, prompt.Selected.ToArray());
        }
        return End(prompt, status);
    }

    private static bool HasCode(HostPrompt prompt, string code)
    {
        return prompt.SelectionMode.Contains(code);
    }

    /// <summary>
    /// The CAD's selection keywords the mode's "+x" and "-x" codes leave: Window, Crossing,
    /// WPolygon, CPolygon, Fence, ALL, Last, Previous, Add, Remove, and AUto (the window started by
    /// a point on nothing).
    /// </summary>
    private static HashSet<string> SelectionKeywords(HostPrompt prompt)
    {
        Dictionary<char, string[]> codes = new Dictionary<char, string[]>
        {
            { '#', new[] { "L", "ALL", "P" } },
            { 'A', new[] { "ALL" } },
            { 'B', new[] { "W", "C", "WP", "CP", "AU" } },
            { 'C', new[] { "C", "CP" } },
            { 'F', new[] { "F" } },
            { 'L', new[] { "L" } },
            { 'P', new[] { "P" } },
            { 'W', new[] { "W", "WP" } },
            { 'D', new[] { "A", "R" } }
        };
        HashSet<string> keywords = new HashSet<string>();
        MatchCollection added = Regex.Matches(prompt.SelectionMode, @"\+(.)");
        if (added.Count == 0)
        {
            keywords.UnionWith(new[] { "W", "C", "WP", "CP", "F", "ALL", "L", "P", "A", "R", "AU" });
        }
        foreach (Match match in added)
        {
            string[] names;
            if (codes.TryGetValue(match.Groups[1].Value[0], out names))
            {
                keywords.UnionWith(names);
            }
        }
        foreach (Match match in Regex.Matches(prompt.SelectionMode, @"-(.)"))
        {
            string[] names;
            if (match.Groups[1].Value == "B")
            {
                keywords.Remove("AU");
            }
            else if (codes.TryGetValue(match.Groups[1].Value[0], out names))
            {
                keywords.ExceptWith(names);
            }
        }
        return keywords;
    }

    /// <summary>
    /// The selection keyword the text names: its letters, or the whole name.
    /// </summary>
    private static string SelectionKeyword(string text, HashSet<string> allowed)
    {
        string[][] names =
        {
            new[] { "W", "WINDOW" }, new[] { "C", "CROSSING" }, new[] { "WP", "WPOLYGON" }, new[] { "CP", "CPOLYGON" },
            new[] { "F", "FENCE" }, new[] { "ALL", "ALL" }, new[] { "L", "LAST" }, new[] { "P", "PREVIOUS" },
            new[] { "A", "ADD" }, new[] { "R", "REMOVE" }
        };
        string upper = text.ToUpperInvariant();
        foreach (string[] name in names)
        {
            if ((upper == name[0] || upper == name[1]) && allowed.Contains(name[0]))
            {
                return name[0];
            }
        }
        return null;
    }

    private static int SelectInteractively(HostPrompt prompt, SelectionTextInputEventHandler keywordInput, SelectionTextInputEventHandler unknownInput)
    {
        bool single = HasCode(prompt, ":S");
        bool removing = false;
        HashSet<string> allowed = SelectionKeywords(prompt);
        while (!(single && prompt.Entries.Count > 0))
        {
            string line = ReadLine(removing ? prompt.MessageForRemoval : prompt.Message);
            if (line == null)
            {
                return RTCAN;
            }
            string text = line.Trim();
            if (text == "^C")
            {
                HostCommandLine.Write("*Cancel*\n");
                return RTCAN;
            }
            if (text.Length == 0)
            {
                break;
            }
            string keyword = MatchKeyword(prompt.Keywords, text);
            if (keyword != null && keywordInput != null)
            {
                RaiseTextInput(prompt, keywordInput, keyword);
                continue;
            }
            string selectionKeyword = SelectionKeyword(text, allowed);
            List<HostSelected> found = null;
            int flags = single ? (int)SelectionFlags.SinglePick : 0;
            Point3d point;
            if (selectionKeyword == "A" || selectionKeyword == "R")
            {
                removing = selectionKeyword == "R";
                continue;
            }
            else if (selectionKeyword != null)
            {
                found = SelectByKeyword(prompt, selectionKeyword);
                flags |= selectionKeyword == "P" ? (int)SelectionFlags.PreviousSet : 0;
            }
            else if (TryParsePoint(text, out point))
            {
                found = SelectAtPoint(prompt, point, allowed.Contains("AU"), ref flags);
            }
            else
            {
                Entity entity = HostEntities.FindByHandle(prompt.Document, text);
                entity = entity == null ? null : HostEntities.TopLevel(entity);
                if (entity != null)
                {
                    found = new List<HostSelected> { new HostSelected(entity.ObjectId, SelectByName) };
                }
                else if (unknownInput != null)
                {
                    RaiseTextInput(prompt, unknownInput, text);
                    continue;
                }
            }
            if (prompt.Cancelled)
            {
                return RTCAN;
            }
            if (found == null)
            {
                HostCommandLine.Write("*Invalid selection*\n");
                continue;
            }
            if (removing)
            {
                RemoveSelected(prompt, found, flags);
            }
            else
            {
                AddSelected(prompt, found, flags, true);
            }
        }
        return RTNORM;
    }

    /// <summary>
    /// The objects a point picks: the nearest, or with ":E" all in the aperture. A point on nothing
    /// starts a window, when AUto is offered; else it selects nothing.
    /// </summary>
    private static List<HostSelected> SelectAtPoint(HostPrompt prompt, Point3d point, bool auto, ref int flags)
    {
        if (!FilterPoint(prompt, point))
        {
            return new List<HostSelected>();
        }
        List<HostPick> picks = HostEntities.Pick(prompt.Document, point);
        List<HostSelected> found = new List<HostSelected>();
        if (picks.Count == 0)
        {
            if (!auto)
            {
                return found;
            }
            Point3d corner;
            if (!ReadPoint(prompt, "Specify opposite corner: ", out corner))
            {
                return null;
            }
            flags |= (int)SelectionFlags.FailedPickAuto;
            return Candidates(prompt, corner.X >= point.X ? "W" : "C", new Point3d[] { point, corner });
        }
        flags |= (int)SelectionFlags.PickPoints;
        foreach (HostPick pick in HasCode(prompt, ":E") ? picks : picks.GetRange(0, 1))
        {
            HostSelected selected = new HostSelected(pick.TopLevel.ObjectId, SelectByPick);
            selected.Points.Add(new HostPickPoint(point));
            if (HasCode(prompt, ":N"))
            {
                selected.HasDetails = true;
                selected.DetailsTransform = pick.Transform;
                List<ObjectId> path = new List<ObjectId>();
                if (pick.Innermost != pick.TopLevel)
                {
                    path.Add(pick.Innermost.ObjectId);
                }
                path.AddRange(pick.Containers.Where(id => id != pick.TopLevel.ObjectId));
                selected.DetailsContainers = path.ToArray();
            }
            found.Add(selected);
        }
        return found;
    }

    /// <summary>
    /// Asks for the points the keyword needs, then selects; null when the user cancelled.
    /// </summary>
    private static List<HostSelected> SelectByKeyword(HostPrompt prompt, string keyword)
    {
        List<Point3d> points = new List<Point3d>();
        Point3d point;
        switch (keyword)
        {
            case "W":
            case "C":
                if (!ReadPoint(prompt, "Specify first corner: ", out point))
                {
                    return null;
                }
                points.Add(point);
                if (!ReadPoint(prompt, "Specify opposite corner: ", out point))
                {
                    return null;
                }
                points.Add(point);
                break;
            case "WP":
            case "CP":
            case "F":
                string first = keyword == "F" ? "Specify first fence point: " : "First polygon point: ";
                string next = keyword == "F" ? "Specify next fence point: " : "Specify endpoint of line: ";
                while (true)
                {
                    string line = ReadLine(points.Count == 0 ? first : next);
                    string text = line == null ? "^C" : line.Trim();
                    if (text == "^C")
                    {
                        prompt.Cancelled = true;
                        return null;
                    }
                    if (text.Length == 0)
                    {
                        break;
                    }
                    if (TryParsePoint(text, out point) && FilterPoint(prompt, point))
                    {
                        points.Add(point);
                    }
                    else
                    {
                        HostCommandLine.Write("\nInvalid point.\n");
                    }
                }
                break;
        }
        return Candidates(prompt, keyword == "ALL" ? "X" : keyword, points.ToArray()) ?? new List<HostSelected>();
    }

    private static bool ReadPoint(HostPrompt prompt, string message, out Point3d point)
    {
        point = new Point3d();
        while (true)
        {
            string line = ReadLine(message);
            if (line == null || line.Trim() == "^C")
            {
                prompt.Cancelled = true;
                return false;
            }
            if (TryParsePoint(line.Trim(), out point) && FilterPoint(prompt, point))
            {
                return true;
            }
            HostCommandLine.Write("\nInvalid point.\n");
        }
    }

    /// <summary>
    /// The objects the mode selects before the filter, with how they were selected; null for an
    /// unknown mode or too few points.
    /// </summary>
    private static List<HostSelected> Candidates(HostPrompt prompt, string letters, Point3d[] points)
    {
        List<Entity> all = HostEntities.Of(prompt.Document);
        List<Entity> pickable = all.FindAll(HostEntities.IsPickable);
        List<HostSelected> found = new List<HostSelected>();
        switch (letters)
        {
            case "X":
                all.ForEach(e => found.Add(new HostSelected(e.ObjectId, SelectByName)));
                return found;
            case "I":
            case "P":
                ObjectId[] ids = letters == "I" ? HostSelectionSets.GetPickFirst(prompt.Document) : HostSelectionSets.GetPrevious(prompt.Document);
                foreach (ObjectId id in ids)
                {
                    Entity entity = HostEntities.FromId(id);
                    if (entity != null && !entity.IsErased)
                    {
                        found.Add(new HostSelected(id, SelectByName));
                    }
                }
                return found;
            case "L":
                if (pickable.Count > 0)
                {
                    found.Add(new HostSelected(pickable[pickable.Count - 1].ObjectId, SelectByName));
                }
                return found;
            case "W":
            case "C":
                if (points.Length < 2)
                {
                    return null;
                }
                Point3d a = points[0];
                Point3d b = points[1];
                return InPolygon(pickable, new Point3d[] { a, new Point3d(b.X, a.Y, a.Z), b, new Point3d(a.X, b.Y, a.Z) }, letters == "C");
            case "WP":
            case "CP":
                if (points.Length < 3)
                {
                    return null;
                }
                return InPolygon(pickable, points, letters == "CP");
            case "F":
                if (points.Length < 2)
                {
                    return null;
                }
                foreach (Entity entity in pickable)
                {
                    List<Point3d> crossings = new List<Point3d>();
                    foreach (HostCurve curve in HostEntities.Curves(entity))
                    {
                        for (int i = 0; i + 1 < points.Length; i++)
                        {
                            curve.Intersections(points[i], points[i + 1], crossings);
                        }
                    }
                    if (crossings.Count > 0)
                    {
                        HostSelected selected = new HostSelected(entity.ObjectId, SelectByFence);
                        crossings.ForEach(p => selected.Points.Add(new HostPickPoint(p)));
                        found.Add(selected);
                    }
                }
                return found;
            default:
                return null;
        }
    }

    private static List<HostSelected> InPolygon(List<Entity> entities, Point3d[] polygon, bool crossing)
    {
        List<HostSelected> found = new List<HostSelected>();
        foreach (Entity entity in entities)
        {
            List<HostCurve> curves = HostEntities.Curves(entity);
            if (curves.Count > 0 && (crossing ? curves.Exists(c => c.Crosses(polygon)) : curves.TrueForAll(c => c.IsInside(polygon))))
            {
                HostSelected selected = new HostSelected(entity.ObjectId, crossing ? SelectByCrossing : SelectByWindow);
                foreach (Point3d corner in polygon)
                {
                    selected.Points.Add(new HostPickPoint(corner));
                }
                found.Add(selected);
            }
        }
        return found;
    }

    /// <summary>
    /// Adds what passes the filter (and, with ":L", is not on a locked layer; without ":D", is not
    /// selected yet) after the SelectionAdded handlers have seen it and changed it; reports the
    /// count when the user is selecting.
    /// </summary>
    private static void AddSelected(HostPrompt prompt, List<HostSelected> found, int flags, bool report)
    {
        bool duplicates = HasCode(prompt, ":D");
        List<HostSelected> added = new List<HostSelected>();
        int locked = 0;
        foreach (HostSelected selected in found)
        {
            Entity entity = HostEntities.FromId(selected.Id);
            if (entity == null || !Matches(entity, prompt.Filter))
            {
                continue;
            }
            if (HasCode(prompt, ":L") && HostEntities.IsOnLockedLayer(entity))
            {
                locked++;
                continue;
            }
            if (duplicates || (!prompt.Entries.Exists(e => e.Id == selected.Id) && !added.Exists(e => e.Id == selected.Id)))
            {
                added.Add(selected);
            }
        }
        if (added.Count > 0)
        {
            HostSelectionService service = new HostSelectionService(prompt, added, flags | (duplicates ? (int)SelectionFlags.Duplicates : 0));
            try
            {
                SelectionAdded?.Invoke(prompt, service);
            }
            finally
            {
                service.Free();
            }
            prompt.Entries.AddRange(added);
            SyncSelected(prompt);
        }
        if (report)
        {
            HostCommandLine.Write(added.Count + " found" + (prompt.Entries.Count != added.Count ? ", " + prompt.Entries.Count + " total" : "") + "\n");
            if (locked > 0)
            {
                HostCommandLine.Write(locked + (locked == 1 ? " was" : " were") + " on a locked layer.\n");
            }
        }
    }

    /// <summary>
    /// Takes the objects out of the selection after the SelectionRemoved handlers have seen them.
    /// </summary>
    private static void RemoveSelected(HostPrompt prompt, List<HostSelected> found, int flags)
    {
        List<HostSelected> removed = new List<HostSelected>();
        foreach (HostSelected selected in found)
        {
            HostSelected entry = prompt.Entries.Find(e => e.Id == selected.Id);
            if (entry != null && !removed.Contains(entry))
            {
                removed.Add(entry);
            }
        }
        if (removed.Count > 0)
        {
            prompt.Entries.RemoveAll(removed.Contains);
            SyncSelected(prompt);
            HostSelectionService service = new HostSelectionService(prompt, removed, flags);
            try
            {
                SelectionRemoved?.Invoke(prompt, service);
            }
            finally
            {
                service.Free();
            }
        }
        HostCommandLine.Write(removed.Count + " removed, " + prompt.Entries.Count + " total\n");
    }

    private static void SyncSelected(HostPrompt prompt)
    {
        prompt.Selected.Clear();
        prompt.Selected.AddRange(prompt.Entries.Select(e => e.Id));
    }

    /// <summary>
    /// The handler answers with objects to add or with a message to show.
    /// </summary>
    private static unsafe void RaiseTextInput(HostPrompt prompt, SelectionTextInputEventHandler handler, string input)
    {
        SelectionTextInputEventArgs e;
        fixed (char* text = input)
        {
            e = new SelectionTextInputEventArgs(text);
        }
        handler(null, e);
        if (e.ErrorMessage != null)
        {
            HostCommandLine.Write(e.ErrorMessage + "\n");
        }
        else if (e.AddedObjects != null)
        {
            List<HostSelected> found = new List<HostSelected>();
            foreach (ObjectId id in e.AddedObjects)
            {
                found.Add(new HostSelected(id, SelectByName));
            }
            AddSelected(prompt, found, 0, true);
        }
    }
    #endregion

    #region filters
    /// <summary>
    /// Whether the entity's DXF data passes the filter. Items are tested in turn and must all
    /// pass; -4 items group them ("&lt;AND" ... "AND&gt;", "&lt;OR", "&lt;XOR", "&lt;NOT", each
    /// closed by its own end) or set the test of the next item ("=", "!=", "/=", "&lt;&gt;", "&lt;",
    /// "&lt;=", "&gt;", "&gt;=", "*"; for points one per coordinate, as "&gt;,&lt;,*"). Text is
    /// matched without case against wildcards: "*" any text, "?" one character, "#" a digit, "@"
    /// a letter, "." another character, "[...]" one of, "~" at the start not, "`" takes the next
    /// character as it is, "," between alternatives. An item the entity has no value for fails
    /// (but passes "!=").
    /// </summary>
    public static bool Matches(Entity entity, TypedValue[] filter)
    {
        if (filter == null || filter.Length == 0)
        {
            return true;
        }
        TypedValue[] values = HostEntities.DxfValues(entity);
        int index = 0;
        bool result = true;
        while (index < filter.Length)
        {
            result &= Evaluate(filter, ref index, values);
        }
        return result;
    }

    private static bool Evaluate(TypedValue[] filter, ref int index, TypedValue[] values)
    {
        TypedValue item = filter[index++];
        if (item.TypeCode != -4)
        {
            return Test(item, "=", values);
        }
        string op = Convert.ToString(item.Value, CultureInfo.InvariantCulture) ?? "";
        string group = op.ToUpperInvariant();
        if (group == "<AND" || group == "<OR" || group == "<XOR" || group == "<NOT")
        {
            string kind = group.Substring(1);
            List<bool> results = new List<bool>();
            while (index < filter.Length && !(filter[index].TypeCode == -4 && string.Equals(Convert.ToString(filter[index].Value, CultureInfo.InvariantCulture), kind + ">", StringComparison.OrdinalIgnoreCase)))
            {
                results.Add(Evaluate(filter, ref index, values));
            }
            index++;
            switch (kind)
            {
                case "AND":
                    return results.TrueForAll(r => r);
                case "OR":
                    return results.Exists(r => r);
                case "XOR":
                    return results.Count(r => r) == 1;
                default:
                    return results.Count == 0 || !results[0];
            }
        }
        if (index >= filter.Length)
        {
            return false;
        }
        return Test(filter[index++], op.Trim(), values);
    }

    private static bool Test(TypedValue item, string op, TypedValue[] values)
    {
        bool any = false;
        bool negated = op == "!=" || op == "/=" || op == "<>";
        foreach (TypedValue value in values)
        {
            if (value.TypeCode != item.TypeCode)
            {
                continue;
            }
            any = true;
            if (Compare(value.Value, item.Value, negated ? "=" : op))
            {
                return !negated;
            }
        }
        return negated || (op == "*" && any);
    }

    private static bool Compare(object value, object pattern, string op)
    {
        if (op == "*")
        {
            return true;
        }
        if (value is Point3d && pattern is Point3d)
        {
            Point3d v = (Point3d)value;
            Point3d p = (Point3d)pattern;
            string[] ops = op.Split(',');
            double[] vs = { v.X, v.Y, v.Z };
            double[] ps = { p.X, p.Y, p.Z };
            for (int i = 0; i < 3; i++)
            {
                if (!CompareNumbers(vs[i], ps[i], ops[Math.Min(i, ops.Length - 1)].Trim()))
                {
                    return false;
                }
            }
            return true;
        }
        string text = pattern as string;
        if (text != null)
        {
            return op == "=" && WildcardMatch(Convert.ToString(value, CultureInfo.InvariantCulture) ?? "", text);
        }
        if (value is IConvertible && pattern is IConvertible && !(value is string))
        {
            try
            {
                return CompareNumbers(Convert.ToDouble(value, CultureInfo.InvariantCulture), Convert.ToDouble(pattern, CultureInfo.InvariantCulture), op);
            }
            catch (FormatException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
        }
        return op == "=" && Equals(value, pattern);
    }

    private static bool CompareNumbers(double value, double pattern, string op)
    {
        double tolerance = 1e-10 * Math.Max(1.0, Math.Abs(pattern));
        switch (op)
        {
            case "*": return true;
            case "=": return Math.Abs(value - pattern) <= tolerance;
            case "!=":
            case "/=":
            case "<>": return Math.Abs(value - pattern) > tolerance;
            case "<": return value < pattern - tolerance;
            case "<=": return value <= pattern + tolerance;
            case ">": return value > pattern + tolerance;
            case ">=": return value >= pattern - tolerance;
            default: return false;
        }
    }

    public static bool WildcardMatch(string text, string pattern)
    {
        foreach (string alternative in SplitAlternatives(pattern))
        {
            bool negate = alternative.StartsWith("~", StringComparison.Ordinal) && alternative.Length > 1;
            string body = negate ? alternative.Substring(1) : alternative;
            if (Regex.IsMatch(text, "^" + WildcardRegex(body) + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline) != negate)
            {
                return true;
            }
        }
        return false;
    }

    private static List<string> SplitAlternatives(string pattern)
    {
        List<string> parts = new List<string>();
        StringBuilder current = new StringBuilder();
        for (int i = 0; i < pattern.Length; i++)
        {
            if (pattern[i] == '`' && i + 1 < pattern.Length)
            {
                current.Append(pattern[i]).Append(pattern[++i]);
            }
            else if (pattern[i] == ',')
            {
                parts.Add(current.ToString());
                current.Clear();
            }
            else
            {
                current.Append(pattern[i]);
            }
        }
        parts.Add(current.ToString());
        return parts;
    }

    private static string WildcardRegex(string pattern)
    {
        StringBuilder regex = new StringBuilder();
        for (int i = 0; i < pattern.Length; i++)
        {
            char c = pattern[i];
            switch (c)
            {
                case '`':
                    if (i + 1 < pattern.Length)
                    {
                        regex.Append(Regex.Escape(pattern[++i].ToString()));
                    }
                    break;
                case '*': regex.Append(".*"); break;
                case '?': regex.Append('.'); break;
                case '#': regex.Append("[0-9]"); break;
                case '@': regex.Append("[A-Za-z]"); break;
                case '.': regex.Append("[^A-Za-z0-9]"); break;
                case '[':
                    int end = pattern.IndexOf(']', i + 1);
                    if (end < 0)
                    {
                        regex.Append("\\[");
                        break;
                    }
                    string set = pattern.Substring(i + 1, end - i - 1);
                    bool not = set.StartsWith("~", StringComparison.Ordinal);
                    regex.Append(not ? "[^" : "[").Append(Regex.Escape(not ? set.Substring(1) : set).Replace("\\-", "-").Replace("]", "\\]")).Append(']');
                    i = end;
                    break;
                default:
                    regex.Append(Regex.Escape(c.ToString()));
                    break;
            }
        }
        return regex.ToString();
    }
    #endregion
}
