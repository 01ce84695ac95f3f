/*
 * Drives the drag and jig prompts end to end: each test hands plug-in source and a typed script to
 * PromptTests.Run, then compares PromptTests.Marks of the output with the lines the command wrote
 * through Ed.W, in order. The typed lines must line up with the prompts the command issues, so
 * changing either one shifts every later expected mark.
 */
using Xunit;

namespace ZaldeLix.Tests
{
    public class DragTests
    {
        [Fact]
        public void DragCallsTheCallbackForEachTypedPointAndEnterPicksTheLast()
        {
            // The script types two points and then an empty line, which ends the first drag on its
            // last point; the final 3,3 is the only input the second drag gets, and its sampler
            // cancels on it.
            string output = PromptTests.Run(@"
public static class Commands
{
    [CommandMethod(""MOVE"")]
    public static void Move()
    {
        Ed.E.Dragging += (s, e) => Ed.W(""dragging"");
        Ed.E.DraggingEnded += (s, e) => Ed.W(""ended {0} {1} {2}"", e.Status, e.PickPoint, e.Offset);
        SelectionSet set = SelectionSet.FromObjectIds(new ObjectId[0]);
        Point3d from = new Point3d(1, 1, 0);
        PromptPointResult r = Ed.E.Drag(set, ""\nTo point: "", (Point3d p, ref Matrix3d m) =>
        {
            Ed.W(""at {0}"", p);
            m = Matrix3d.Displacement(p - from);
            return SamplerStatus.OK;
        });
        Ed.W(""{0}"", r);
        Ed.W(""{0}"", Ed.E.Drag(set, ""\nTo point: "", (Point3d p, ref Matrix3d m) => SamplerStatus.Cancel).Status);
    }
}", "MOVE\n2,2\n4,5\n\n3,3\n");

            // The offset is the last pick minus from: (4,5,0) − (1,1,0) = (3,4,0). Dragging fires
            // once for each drag call, and a cancelled drag reports a zero pick point and offset.
            Assert.Equal(new[] { "dragging", "at (2,2,0)", "at (4,5,0)", "ended OK (4,5,0) (3,4,0)", "(OK,(4,5,0))", "dragging", "ended Cancel (0,0,0) (0,0,0)", "Cancel" },
                PromptTests.Marks(output));
        }

        /// <summary>
        /// Shared by the jig test. PinJig returns NoChange for a repeated point, so Update is
        /// skipped. RingJig cancels any radius above 10.
        /// </summary>
        private const string Jigs = @"
public class Pin : Entity
{
    public Point3d At;
}
public class PinJig : EntityJig
{
    private Point3d m_at;
    public PinJig(Pin pin) : base(pin) { }
    protected override SamplerStatus Sampler(JigPrompts prompts)
    {
        JigPromptPointOptions o = new JigPromptPointOptions(""\nPlace pin: "");
        PromptPointResult r = prompts.AcquirePoint(o);
        if (r.Status != PromptStatus.OK) return SamplerStatus.Cancel;
        if (r.Value == m_at) return SamplerStatus.NoChange;
        m_at = r.Value;
        return SamplerStatus.OK;
    }
    protected override bool Update() { ((Pin)Entity).At = m_at; Ed.W(""update {0}"", m_at); return true; }
}
public class RingJig : DrawJig
{
    public double Radius;
    protected override SamplerStatus Sampler(JigPrompts prompts)
    {
        JigPromptDistanceOptions o = new JigPromptDistanceOptions(""\nRadius: "");
        o.UseBasePoint = true;
        o.BasePoint = Point3d.Origin;
        PromptDoubleResult r = prompts.AcquireDistance(o);
        if (r.Status != PromptStatus.OK) return SamplerStatus.Cancel;
        Radius = r.Value;
        return r.Value > 10 ? SamplerStatus.Cancel : SamplerStatus.OK;
    }
    protected override bool WorldDraw(WorldDraw draw) { Ed.W(""draw {0}"", Radius); return true; }
}
";

        [Fact]
        public void JigsSampleEachTypedInputUpdateOrDrawAndEndWithTheirStatus()
        {
            // Trace: 1,1 and 2,2 each update the pin, the repeated 2,2 gives NoChange, and Enter
            // accepts it. 3,4 is 5 from the origin, and Enter accepts it. 20 exceeds 10, and ^C
            // cancels the last pin drag.
            string output = PromptTests.Run(Jigs + @"
public static class Commands
{
    [CommandMethod(""JIG"")]
    public static void Jig()
    {
        Pin pin = new Pin();
        Ed.W(""{0} {1}"", Ed.E.Drag(new PinJig(pin)).Status, pin.At);
        RingJig ring = new RingJig();
        Ed.W(""{0} {1}"", Ed.E.Drag(ring).Status, ring.Radius);
        Ed.W(""{0}"", Ed.E.Drag(ring).Status);
        Ed.W(""{0}"", Ed.E.Drag(new PinJig(pin)).Status);
    }
}", "JIG\n1,1\n2,2\n2,2\n\n3,4\n\n20\n^C\n");

            // The two "draw 5" marks come from the single typed 3,4 followed by Enter. The
            // cancelled drags print no update or draw.
            Assert.Equal(new[] { "update (1,1,0)", "update (2,2,0)", "OK (2,2,0)", "draw 5", "draw 5", "OK 5", "Cancel", "Cancel" }, PromptTests.Marks(output));
        }

        [Fact]
        public void JigOptionsMapKeywordsAndNullResponsesOntoTheResult()
        {
            // Each Drag call samples once. Step 0 types "e", which resolves to Exit. Steps 1 and 2
            // get empty lines, which yield the default value or the default keyword.
            string output = PromptTests.Run(@"
public class AskJig : DrawJig
{
    public int Step;
    protected override SamplerStatus Sampler(JigPrompts prompts)
    {
        JigPromptAngleOptions o = new JigPromptAngleOptions(""\nAngle: "");
        o.Keywords.Add(""Reference"");
        o.Keywords.Add(""Off"", ""Off"", ""Off"", true, false);
        o.Keywords.Add(""Exit"");
        o.UserInputControls = UserInputControls.NullResponseAccepted;
        if (Step == 1) { o.DefaultValue = 0.5; o.UseDefaultValue = true; }
        if (Step == 2) o.Keywords.Default = ""Reference"";
        PromptDoubleResult r = prompts.AcquireAngle(o);
        Ed.W(""{0} {1} {2}"", r.Status, r.StringResult, r.Value);
        return SamplerStatus.NoChange;
    }
    protected override bool WorldDraw(WorldDraw draw) { return true; }
}
public static class Commands
{
    [CommandMethod(""ASKJIG"")]
    public static void AskJig()
    {
        AskJig jig = new AskJig();
        for (jig.Step = 0; jig.Step < 3; jig.Step++)
        {
            Ed.E.Drag(jig);
        }
    }
}", "ASKJIG\ne\n\n\n");

            // The empty StringResult of step 1 leaves two spaces between OK and 0.5. A keyword
            // result carries Value 0.
            Assert.Equal(new[] { "Keyword Exit 0", "OK  0.5", "Keyword Reference 0" }, PromptTests.Marks(output));
        }
    }
}
