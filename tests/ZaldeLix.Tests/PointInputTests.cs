/*
 * Runs point-prompting commands through PromptTests.Run and checks what the editor's point filter,
 * point monitor and a captured transient see and change. The typed lines answer the prompts in
 * order, so each expected mark traces back to one input line.
 */
using Xunit;

namespace ZaldeLix.Tests
{
    public class PointInputTests
    {
        /// <summary>
        /// "-1,1" has a negative X, so the filter asks for a retry and only its tooltip is shown.
        /// "1.2,2.7" is rounded to (1,3,0) and accepted. GetDistance takes "4.4,6.6" as (4,7,0) and
        /// "0.9,2.8" as (1,3,0), a distance of 5 (dx 3, dy 4). With both handlers removed, "-2.5,0"
        /// comes back unchanged. The monitor's appended text follows the filter's tooltip.
        /// </summary>
        [Fact]
        public void FiltersCanRetryOrMovePointsAndSetTheTooltipThatMonitorsExtend()
        {
            string output = PromptTests.Run(@"
public static class Commands
{
    static void Filter(object s, PointFilterEventArgs e)
    {
        Point3d raw = e.Context.RawPoint;
        if (raw.X < 0)
        {
            e.Result.Retry = true;
            e.Result.ToolTipText = ""x must not be negative"";
            return;
        }
        e.Result.NewPoint = new Point3d(Math.Round(raw.X), Math.Round(raw.Y), 0);
        e.Result.ToolTipText = ""rounded"";
    }

    static void Monitor(object s, PointMonitorEventArgs e)
    {
        Ed.W(""monitor {0} after {1} here {2}"", e.Context.ComputedPoint, e.Context.LastPoint, e.Context.Document == Application.DocumentManager.MdiActiveDocument);
        e.AppendToolTipText("" and seen"");
    }

    [CommandMethod(""SNAP"")]
    public static void Snap()
    {
        Ed.E.PointFilter += Filter;
        Ed.E.PointMonitor += Monitor;
        Ed.W(""{0}"", Ed.E.GetPoint(""\nFirst: ""));
        Ed.W(""{0}"", Ed.E.GetDistance(""\nDistance: ""));
        Ed.E.PointFilter -= Filter;
        Ed.E.PointMonitor -= Monitor;
        Ed.W(""{0}"", Ed.E.GetPoint(""\nLast: ""));
    }
}", "SNAP\n-1,1\n1.2,2.7\n4.4,6.6\n0.9,2.8\n-2.5,0\n");

            Assert.Contains("First: -1,1\nx must not be negative\n", output);
            Assert.Contains("|monitor (1,3,0) after (0,0,0) here True\nrounded and seen\n", output);
            // The retried point raises no monitor call, so the marks begin with the rounded point,
            // whose previous point is still the origin.
            Assert.Equal(new[] { "monitor (1,3,0) after (0,0,0) here True", "(OK,(1,3,0))", "monitor (4,7,0) after (1,3,0) here True", "monitor (1,3,0) after (1,3,0) here True", "(OK,5)", "(OK,(-2.5,0,0))" },
                PromptTests.Marks(output));
        }

        /// <summary>
        /// Adding the marker draws it once, and capturing it raises Captured before the prompt. The
        /// device handler marks input handled when the low 16 bits of LParam equal 0x200. The first
        /// input's 1800200 matches, so "0,0" is consumed; 18A020A does not, so "10,-10" becomes the
        /// point, raised to z 1 by the PointInput handler. Erasing the transient releases the
        /// capture and clears CapturedDrawable.
        /// </summary>
        [Fact]
        public void TheCapturedTransientGetsDeviceAndPointInputBeforeThePrompt()
        {
            string output = PromptTests.Run(@"
public class Marker : Transient
{
    protected override int SubSetAttributes(DrawableTraits traits) { return 0; }
    protected override bool SubWorldDraw(WorldDraw wd) { Ed.W(""drawn""); return true; }
    protected override void SubViewportDraw(ViewportDraw vd) { }
}
public static class Commands
{
    [CommandMethod(""MARK"")]
    public static void Mark()
    {
        Marker marker = new Marker();
        marker.Captured += (s, e) => Ed.W(""captured"");
        marker.CaptureReleased += (s, e) => Ed.W(""released"");
        marker.DeviceInput += (s, e) =>
        {
            Ed.W(""device {0:X} {1:X}"", e.Message, e.LParam.ToInt64());
            e.Handled = (e.LParam.ToInt64() & 0xFFFF) == 0x200;
        };
        marker.PointInput += (s, e) => e.Result.NewPoint = e.Context.RawPoint + new Vector3d(0, 0, 1);
        TransientManager.CurrentTransientManager.AddTransient(marker, TransientDrawingMode.Main, 0, new IntegerCollection());
        Transient.CapturedDrawable = marker;
        Ed.W(""{0}"", Transient.CapturedDrawable == marker);
        Ed.W(""{0}"", Ed.E.GetPoint(""\nPoint: ""));
        TransientManager.CurrentTransientManager.EraseTransient(marker, new IntegerCollection());
        Ed.W(""{0}"", Transient.CapturedDrawable == null);
    }
}", "MARK\n0,0\n10,-10\n");

            Assert.Equal(new[] { "drawn", "captured", "True", "device 201 1800200", "device 201 18A020A", "(OK,(10,-10,1))", "released", "True" }, PromptTests.Marks(output));
        }
    }
}
