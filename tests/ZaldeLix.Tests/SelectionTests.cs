/*
 * Checks the editor's interactive and programmatic selection against plan.dwg, built from
 * DrawingXml. Each test's commands go into the Cmds class that the prelude opens, and they are
 * loaded with NETLOAD. The test then types points, hexadecimal handles and keywords. Expected
 * messages start with a bar, and their coordinates follow the window scale and pick box given on
 * DrawingXml.
 */
using Xunit;

namespace ZaldeLix.Tests
{
    public class SelectionTests
    {
        /// <summary>
        /// The drawing window shows 1 unit a pixel, so a point picks within 3 units (PICKBOX 3).
        /// The door is inserted turned by 90 degrees: its line runs from (300,0) to (290,0), and its
        /// WIDTH attribute's box spans x 298-299, y 1-4.
        /// </summary>
        private const string DrawingXml = @"<drawing>
  <layer name=""Walls"" color=""1""/>
  <layer name=""Locked"" locked=""true""/>
  <layer name=""Hidden"" off=""true""/>
  <blockdef name=""DOOR"">
    <line handle=""30"" start=""0,0"" end=""0,10""/>
    <attdef tag=""WIDTH"" prompt=""Width"" value=""900"" position=""1,1"" height=""1""/>
  </blockdef>
  <line handle=""1A"" layer=""Walls"" start=""0,0"" end=""100,0""/>
  <circle handle=""1B"" center=""200,0"" radius=""20""/>
  <text handle=""1C"" position=""0,100"" height=""10"" value=""Hello""/>
  <insert handle=""2A"" name=""DOOR"" position=""300,0"" rotation=""90"">
    <attribute handle=""2B"" tag=""WIDTH"" value=""800""/>
  </insert>
  <line handle=""1D"" layer=""Locked"" start=""0,200"" end=""100,200""/>
  <line handle=""1E"" layer=""Hidden"" start=""0,300"" end=""100,300""/>
</drawing>";

        /// <summary>
        /// Opens class Cmds but leaves it unclosed; Run appends the test's members and the closing
        /// brace. Id parses a handle string as hexadecimal, and Ids prints a dash for a null set.
        /// </summary>
        private const string Usings = @"
using System;
using System.Linq;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;
public static class Cmds
{
    static Editor Ed { get { return Application.DocumentManager.MdiActiveDocument.Editor; } }
    static string H(ObjectId id) { return id.Handle.ToString(); }
    static string Ids(SelectionSet s) { return s == null ? ""-"" : string.Join("","", s.GetObjectIds().Select(H)); }
    static ObjectId Id(string handle) { return HostApplicationServices.WorkingDatabase.GetObjectId(false, new Handle(Convert.ToInt64(handle, 16)), 0); }
";

        /// <summary>
        /// Every run starts from a plan.dwg built anew from DrawingXml.
        /// </summary>
        private static string Run(string commands, string typed)
        {
            string plugin = HostRun.Plugin(Usings + commands + "\n}");
            return HostRun.Run("NETLOAD " + plugin + "\n" + typed, HostRun.Drawing("plan.dwg", DrawingXml));
        }

        [Fact]
        public void GetEntityAndGetNestedEntityPickByPointOrHandle()
        {
            string output = Run(@"
    [CommandMethod(""ENT"")]
    public static void Ent()
    {
        for (int i = 0; i < 3; i++)
        {
            PromptEntityResult r = Ed.GetEntity(""\nPick: "");
            Ed.WriteMessage(""|ent {0} {1} {2}\n"", r.Status, H(r.ObjectId), r.PickedPoint);
        }
        PromptNestedEntityResult n = Ed.GetNestedEntity(""\nNested: "");
        Ed.WriteMessage(""|nested {0} {1} {2} {3:0.###}\n"", H(n.ObjectId), string.Join("","", n.GetContainers().Select(H)), n.PickedPoint, n.Transform * new Point3d(0, 10, 0));
    }", "ENT\n50,1\n1C\n298.5,2.5\n295,0.5\n");

            Assert.Contains("|ent OK 1A (50,1,0)", output);
            Assert.Contains("|ent OK 1C (0,100,0)", output);
            Assert.Contains("|ent OK 2A (298.5,2.5,0)", output);
            // The block's line (0,0)-(0,10) sits inside 2A. Transform turns (0,10,0) by 90 degrees
            // to (-10,0,0), then adds the insertion point (300,0), giving (290,0,0).
            Assert.Contains("|nested 30 2A (295,0.5,0) (290,0,0)", output);
        }

        [Fact]
        public void EntityOptionsRejectOtherClassesAndLockedLayersAndTakeNoneAndKeywords()
        {
            // 1A is a line and is rejected, 200,20 is the circle's top point, a blank gives None
            // and E gives Exit. At Any, 1D on the locked layer is refused and 1A is accepted.
            string output = Run(@"
    [CommandMethod(""CIR"")]
    public static void Cir()
    {
        PromptEntityOptions o = new PromptEntityOptions(""\nCircle [Exit]: "", ""Exit"");
        o.SetRejectMessage(""\nCircles only."");
        o.AddAllowedClass(typeof(Circle), true);
        o.AllowNone = true;
        for (int i = 0; i < 3; i++)
        {
            PromptEntityResult r = Ed.GetEntity(o);
            Ed.WriteMessage(""|cir {0} {1} {2}\n"", r.Status, H(r.ObjectId), r.StringResult);
        }
        PromptEntityResult any = Ed.GetEntity(""\nAny: "");
        Ed.WriteMessage(""|any {0}\n"", H(any.ObjectId));
    }", "CIR\n1A\n200,20\n\nE\n1D\n1A\n");

            Assert.Contains("Circles only.", output);
            Assert.Contains("|cir OK 1B", output);
            Assert.Contains("|cir None 0", output);
            Assert.Contains("|cir Keyword 0 Exit", output);
            Assert.Contains("The object is on a locked layer.", output);
            Assert.Contains("|any 1A", output);
        }

        [Fact]
        public void GetSelectionFollowsItsOptions()
        {
            // 1A selects the line, 50,0 picks it again and adds nothing, and 200,20 adds the
            // circle. R switches to removal and 1A leaves. Count is a keyword, zzz fails, and text
            // makes UnknownInput add 1C. SingleOnly then takes one window, and the fence prompt
            // keeps 1B twice.
            string output = Run(@"
    [CommandMethod(""SEL"")]
    public static void Sel()
    {
        PromptSelectionOptions o = new PromptSelectionOptions();
        o.MessageForAdding = ""Pick things"";
        o.MessageForRemoval = ""Drop things"";
        o.Keywords.Add(""Count"");
        o.KeywordInput += (s, e) => Ed.WriteMessage(""|kw {0}\n"", e.Input);
        o.UnknownInput += (s, e) => { if (e.Input == ""text"") e.AddObjects(new[] { Id(""1C"") }); else e.SetErrorMessage(""|unknown "" + e.Input); };
        PromptSelectionResult r = Ed.GetSelection(o);
        Ed.WriteMessage(""|sel {0} {1}\n"", r.Status, Ids(r.Value));
        foreach (SelectedObject so in r.Value)
            Ed.WriteMessage(""|so {0} {1} {2}\n"", H(so.ObjectId), so.SelectionMethod, so.GetType().Name);

        PromptSelectionOptions one = new PromptSelectionOptions();
        one.SingleOnly = true;
        one.RemoveKeywordsFromFullList(SubtractedKeywords.All);
        Ed.WriteMessage(""|single {0}\n"", Ids(Ed.GetSelection(one).Value));

        PromptSelectionOptions fence = new PromptSelectionOptions();
        fence.AddKeywordsToMinimalList(AddedKeywords.Fence);
        fence.AllowDuplicates = true;
        Ed.WriteMessage(""|fence {0}\n"", Ids(Ed.GetSelection(fence).Value));
    }", "SEL\n1A\n50,0\n200,20\nR\n1A\nCount\nzzz\ntext\n\n" +
                "ALL\nW\n-10,-10\n110,10\n" +
                "W\nF\n190,-50\n190,50\n\n1B\n\n");

            Assert.Contains("Pick things: ", output);
            Assert.Contains("Drop things: ", output);
            Assert.Contains("0 found, 1 total", output);
            Assert.Contains("1 removed, 1 total", output);
            Assert.Contains("|kw Count", output);
            Assert.Contains("|unknown zzz", output);
            Assert.Contains("|sel OK 1B,1C", output);
            // A point pick yields a PickPointSelectedObject, while the object added by
            // UnknownInput is NonGraphical.
            Assert.Contains("|so 1B PickPoint PickPointSelectedObject", output);
            Assert.Contains("|so 1C NonGraphical SelectedObject", output);
            Assert.Contains("|single 1A", output);
            Assert.Contains("|fence 1B,1B", output);
            // Two answers are refused: ALL, removed from the single prompt's keywords, and W,
            // which the fence prompt's minimal list lacks.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, @"\*Invalid selection\*").Count);
        }

        [Fact]
        public void FiltersAndGeometricSelections()
        {
            // F pairs its arguments as group code and value, and integer division drops an odd
            // trailing item. P pairs numbers into points at z 0.
            string output = Run(@"
    static void Show(string name, PromptSelectionResult r) { Ed.WriteMessage(""|{0} {1}\n"", name, r.Status == PromptStatus.OK ? Ids(r.Value) : r.Status.ToString()); }
    static SelectionFilter F(params object[] items)
    {
        TypedValue[] values = new TypedValue[items.Length / 2];
        for (int i = 0; i < values.Length; i++) values[i] = new TypedValue((int)items[2 * i], items[2 * i + 1]);
        return new SelectionFilter(values);
    }
    static Point3dCollection P(params double[] xy)
    {
        Point3dCollection c = new Point3dCollection();
        for (int i = 0; i < xy.Length; i += 2) c.Add(new Point3d(xy[i], xy[i + 1], 0));
        return c;
    }
    [CommandMethod(""FLT"")]
    public static void Flt()
    {
        Show(""lines"", Ed.SelectAll(F(0, ""LINE"")));
        Show(""or"", Ed.SelectAll(F(-4, ""<OR"", 8, ""walls"", 0, ""CIRCLE"", -4, ""OR>"")));
        Show(""not"", Ed.SelectAll(F(-4, ""<NOT"", 0, ""LINE,INSERT"", -4, ""NOT>"")));
        Show(""radius"", Ed.SelectAll(F(-4, "">="", 40, 20.0)));
        Show(""wild"", Ed.SelectAll(F(1, ""H?ll*"")));
        Show(""window"", Ed.SelectWindow(new Point3d(-10, -10, 0), new Point3d(110, 10, 0)));
        Show(""window2"", Ed.SelectWindow(new Point3d(-10, -10, 0), new Point3d(90, 10, 0)));
        Show(""crossing"", Ed.SelectCrossingWindow(new Point3d(90, -5, 0), new Point3d(300, 5, 0)));
        Show(""crossingf"", Ed.SelectCrossingWindow(new Point3d(90, -5, 0), new Point3d(300, 5, 0), F(0, ""CIRCLE"")));
        Show(""wpoly"", Ed.SelectWindowPolygon(P(150, -40, 250, -40, 200, 80)));
        Show(""cpoly"", Ed.SelectCrossingPolygon(P(150, -40, 250, -40, 200, 80)));
        Show(""cpolyf"", Ed.SelectCrossingPolygon(P(150, -40, 250, -40, 200, 80), F(0, ""LINE"")));
        PromptSelectionResult fence = Ed.SelectFence(P(190, -50, 190, 50, 50, 50, 50, -50));
        Show(""fence"", fence);
        Show(""fencef"", Ed.SelectFence(P(190, -50, 190, 50, 50, 50, 50, -50), F(8, ""Walls"")));
        foreach (SelectedObject so in fence.Value)
            Ed.WriteMessage(""|crossings {0} {1}\n"", H(so.ObjectId), ((FenceSelectedObject)so).GetIntersectionPoints().Length);
        Show(""hidden"", Ed.SelectCrossingWindow(new Point3d(-10, 290, 0), new Point3d(110, 310, 0)));
        Ed.SetImpliedSelection(new[] { Id(""1C""), Id(""2A"") });
        Show(""implied"", Ed.SelectImplied());
        Ed.SetImpliedSelection((SelectionSet)null);
        Show(""cleared"", Ed.SelectImplied());
    }", "FLT\n");

            // SelectAll ignores layer state: lines on the locked layer and the off layer are both
            // found.
            Assert.Contains("|lines 1A,1D,1E", output);
            // The layer name walls matches Walls though the case differs.
            Assert.Contains("|or 1A,1B", output);
            Assert.Contains("|not 1B,1C", output);
            // Group 40 is the radius, and the circle's 20 passes >=.
            Assert.Contains("|radius 1B", output);
            Assert.Contains("|wild 1C", output);
            // The window (-10,-10)-(110,10) holds all of 1A. Ending it at x 90 cuts the line,
            // which a window does not take, so nothing is selected.
            Assert.Contains("|window 1A", output);
            Assert.Contains("|window2 Error", output);
            // Starting at x 90, the crossing window reaches into 1A, across the circle at x
            // 180-220 and over the door's line at x 290-300.
            Assert.Contains("|crossing 1A,1B,2A", output);
            Assert.Contains("|crossingf 1B", output);
            // The circle of radius 20 at (200,0) lies inside the triangle. Its slanted edges are
            // about 30.8 units from the centre and its base 40.
            Assert.Contains("|wpoly 1B", output);
            Assert.Contains("|cpoly 1B", output);
            Assert.Contains("|cpolyf Error", output);
            // The fence leg x = 190 meets the circle at y = ±sqrt(400 - 100) ≈ ±17.32, two
            // crossings. Its leg at x = 50 crosses 1A.
            Assert.Contains("|fence 1A,1B", output);
            Assert.Contains("|fencef 1A", output);
            Assert.Contains("|crossings 1B 2", output);
            // Geometric selection skips 1E on the layer that is off, so the crossing finds
            // nothing.
            Assert.Contains("|hidden Error", output);
            Assert.Contains("|implied 1C,2A", output);
            Assert.Contains("|cleared Error", output);
        }

        [Fact]
        public void SelectionSetsTellHowEachObjectWasSelected()
        {
            // The answers are a point on the door's line, a window around 1A and a fence through
            // the circle. PrepareOptionalDetails keeps the nested containers of the point pick.
            string output = Run(@"
    [CommandMethod(""SET"")]
    public static void Set()
    {
        PromptSelectionOptions o = new PromptSelectionOptions();
        o.PrepareOptionalDetails = true;
        PromptSelectionResult r = Ed.GetSelection(o);
        SelectionSet set = r.Value;
        SelectedObject[] copy = new SelectedObject[set.Count + 1];
        set.CopyTo(copy, 1);
        Ed.WriteMessage(""|count {0} {1} {2}\n"", set.Count, copy[0] == null, H(copy[3].ObjectId));
        foreach (SelectedObject so in set)
            Ed.WriteMessage(""|item {0}\n"", so.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Ed.WriteMessage(""|details {0}\n"", string.Join("","", set[0].OptionalDetails.GetContainers().Select(H)));
        Ed.WriteMessage(""|set {0}\n"", set.ToString().Length > 0);
        SelectionSet ids = SelectionSet.FromObjectIds(new[] { Id(""1B""), Id(""1A"") });
        Ed.WriteMessage(""|ids {0} {1}\n"", Ids(ids), ids[0].SelectionMethod);
        using (new DisposableSelectionSet((SelectionSetDelayMarshalled)set)) { }
        try { Ed.SetImpliedSelection(set); Ed.WriteMessage(""|still\n""); }
        catch (EvnoTec.ZaldeLix.Runtime.Exception) { Ed.WriteMessage(""|freed\n""); }
    }", "SET\n295,0.5\nW\n-10,-10\n110,10\nF\n190,-50\n190,50\n\n\n");

            // CopyTo at index 1 leaves copy[0] null, so copy[3] is the set's third item, the
            // fence-picked circle 1B.
            Assert.Contains("|count 3 True 1B", output);
            Assert.Contains("|item ((", output);
            // Each item's text holds its method and an infinite line along -z. For a pick it
            // passes through the picked point. For a window it is the first corner, and for a
            // fence each circle crossing at y ±17.32.
            Assert.Matches(@"\|item \(\(\(\d+\),PickPoint,0,\(\([^\n]*\)\),\(InfiniteLine,\(295,0\.5,0\),\(0,0,-1\)\)\)", output);
            Assert.Matches(@"\|item \(\(\(\d+\),Window,0,\)\(InfiniteLine,\(-10,-10,0\),\(0,0,-1\)\)", output);
            Assert.Matches(@"\|item \(\(\(\d+\),Fence,0,\)\(InfiniteLine,\(190,-17\.32\d*,0\),\(0,0,-1\)\)\(InfiniteLine,\(190,17\.32\d*,0\)", output);
            Assert.Contains("|details 30", output);
            Assert.Contains("|set True", output);
            // FromObjectIds keeps the given order and marks its items NonGraphical.
            Assert.Contains("|ids 1B,1A NonGraphical", output);
            // Once a DisposableSelectionSet has disposed the set, SetImpliedSelection on it
            // throws.
            Assert.Contains("|freed", output);
        }

        [Fact]
        public void SelectionEventsReachTheirHandlersWhoMayChangeTheSelection()
        {
            // Typed: 1A by handle, 200,20 on the circle, R and 1A to remove it, a blank to end,
            // then 1A for GetEntity. The SelectionAdded handler walks backwards so Remove(i) does
            // not shift items still to visit. It swaps the circle for the text 1C.
            string output = Run(@"
    [CommandMethod(""EVT"")]
    public static void Evt()
    {
        Ed.SelectionAdded += (s, e) =>
        {
            Ed.WriteMessage(""|added {0} of {1} flags {2}\n"", Ids(e.AddedObjects), Ids(e.Selection), e.Flags);
            for (int i = e.AddedObjects.Count - 1; i >= 0; i--)
                if (e.AddedObjects[i].ObjectId.ObjectClass.Name == ""Circle"") { e.Remove(i); e.Add(new SelectedObject(Id(""1C""), SelectionMethod.NonGraphical, IntPtr.Zero)); }
        };
        Ed.SelectionRemoved += (s, e) => Ed.WriteMessage(""|removed {0} left {1}\n"", Ids(e.RemovedObjects), Ids(e.Selection));
        Ed.PromptForSelectionEnding += (s, e) => Ed.WriteMessage(""|ending {0}\n"", Ids(e.Selection));
        Ed.PromptForEntityEnding += (s, e) => Ed.WriteMessage(""|entity ending {0}\n"", H(e.Result.ObjectId));
        PromptSelectionResult r = Ed.GetSelection();
        Ed.WriteMessage(""|sel {0}\n"", Ids(r.Value));
        Ed.GetEntity(""\nPick: "");
    }", "EVT\n1A\n200,20\nR\n1A\n\n1A\n");

            Assert.Contains("|added 1A of 1A flags Normal", output);
            // The point pick is flagged PickPoints, against Normal for the typed handle.
            Assert.Contains("|added 1B of 1A,1B flags PickPoints", output);
            // Removing 1A leaves only the swapped-in 1C, which PromptForSelectionEnding and the
            // result both show.
            Assert.Contains("|removed 1A left 1C", output);
            Assert.Contains("|ending 1C", output);
            Assert.Contains("|sel 1C", output);
            Assert.Contains("|entity ending 1A", output);
        }
    }
}
