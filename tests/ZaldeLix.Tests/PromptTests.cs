/*
 * Supplies the shared harness for editor prompt tests and checks each prompt kind against typed
 * input. Usings adds an Ed helper to every plug-in: Ed.E is the active document's editor and Ed.W
 * writes a line starting with "|". Run loads such a plug-in and feeds it the typed lines. Marks
 * pulls the "|" lines back out, so a test compares exactly what the plug-in wrote, in order, apart
 * from host prompts and echoes.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ZaldeLix.Tests
{
    public class PromptTests
    {
        /// <summary>
        /// Ed.W wraps its text in newlines so each mark stands on its own line, whatever the host
        /// printed before it.
        /// </summary>
        internal const string Usings = @"
using System;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.Runtime;
public static class Ed
{
    public static Editor E { get { return Application.DocumentManager.MdiActiveDocument.Editor; } }
    public static void W(string format, params object[] args) { E.WriteMessage(""\n|"" + format + ""\n"", args); }
}
";

        /// <summary>
        /// Loads a plug-in made of the given classes and runs its command with the typed lines.
        /// </summary>
        internal static string Run(string classes, string typedLines)
        {
            // The typed lines follow the NETLOAD line directly, so their first line must be the
            // command to run.
            return HostRun.Run("NETLOAD " + HostRun.Plugin(Usings + classes) + "\n" + typedLines);
        }

        /// <summary>
        /// The "|"-marked lines the plug-in wrote, in order.
        /// </summary>
        internal static string[] Marks(string output)
        {
            // Each match runs from a "|" to the next "|" or line end, with trailing spaces
            // dropped: "|plain|2 of three\n" yields "plain" and "2 of three". A "|" printed by the
            // host would count as well.
            return Regex.Matches(output, @"\|([^|\n]*)").Cast<Match>().Select(m => m.Groups[1].Value.TrimEnd()).ToArray();
        }

        [Fact]
        public void EachPromptReturnsTheTypedValueNoneOnEnterAndCancelOnCtrlC()
        {
            string output = Run(@"
public static class Commands
{
    [CommandMethod(""ASK"")]
    public static void Ask()
    {
        Ed.W(""point {0}"", Ed.E.GetPoint(""\nPoint: ""));
        PromptPointOptions po = new PromptPointOptions(""\nNext point: "");
        po.UseBasePoint = true;
        po.BasePoint = new Point3d(1, 2, 0);
        Ed.W(""relative {0}"", Ed.E.GetPoint(po).Value);
        Ed.W(""corner {0}"", Ed.E.GetCorner(""\nCorner: "", Point3d.Origin));
        Ed.W(""distance {0}"", Ed.E.GetDistance(""\nDistance: ""));
        Ed.W(""angle {0:F4}"", Ed.E.GetAngle(""\nAngle: "").Value);
        Ed.W(""double {0}"", Ed.E.GetDouble(""\nDouble: ""));
        Ed.W(""integer {0}"", Ed.E.GetInteger(new PromptIntegerOptions(""\nInteger: "")));
        Ed.W(""word {0}"", Ed.E.GetString(""\nWord: ""));
        PromptStringOptions so = new PromptStringOptions(""\nText: "");
        so.AllowSpaces = true;
        Ed.W(""text {0}"", Ed.E.GetString(so));
        Ed.W(""keyword {0}"", Ed.E.GetKeywords(""\nColour: "", ""Red"", ""Green""));
        PromptIntegerOptions none = new PromptIntegerOptions(""\nInteger: "");
        none.AllowNone = true;
        Ed.W(""none {0}"", Ed.E.GetInteger(none).Status);
        Ed.W(""cancel {0}"", Ed.E.GetPoint(""\nPoint: "").Status);
    }
}", "ASK\n1,2\n@3,4\n5,6\n0,0\n3,4\n<90\n2.5\n7\nhello world\nhello world\ng\n\n^C\n");

            Assert.Equal(new[]
            {
                "point (OK,(1,2,0))", "relative (4,6,0)", "corner (OK,(5,6,0))", "distance (OK,5)", "angle 1.5708", "double (OK,2.5)",
                "integer (OK,7)", "word (OK,hello)", "text (OK,hello world)", "keyword (OK,Green)", "none None", "cancel Cancel"
            }, Marks(output));
            // Keywords passed to GetKeywords appear in brackets after the message, separated by
            // "/".
            Assert.Contains("Colour [Red/Green]: g", output);
        }

        /// <summary>
        /// "hid" matches Hidden, which is accepted although the prompt leaves it out. Off is also
        /// left out, and "off" is refused with the required-input message, so "x" answers that
        /// prompt through eXit's capital letter. Enter then takes the Exit default, shown by its
        /// display name. For GetKeywords the bracketed list stands for the global names in order,
        /// so the default Beta comes back as Second.
        /// </summary>
        [Fact]
        public void KeywordsFollowVisibilityEnabledStateAndDefaultsIncludingAParsedMessage()
        {
            string output = Run(@"
public static class Commands
{
    [CommandMethod(""KW"")]
    public static void Kw()
    {
        PromptPointOptions po = new PromptPointOptions(""\nPick: "");
        po.Keywords.Add(""Undo"");
        po.Keywords.Add(""Hidden"", ""Hidden"", ""Hidden"", false, true);
        po.Keywords.Add(""Off"", ""Off"", ""Off"", true, false);
        po.Keywords.Add(""Exit"", ""eXit"", ""eXit"");
        po.Keywords.Default = ""Exit"";
        PromptPointResult r = Ed.E.GetPoint(po);
        Ed.W(""{0} {1}"", r.Status, r.StringResult);
        r = Ed.E.GetPoint(po);
        Ed.W(""{0} {1}"", r.Status, r.StringResult);
        r = Ed.E.GetPoint(po);
        Ed.W(""{0} {1}"", r.Status, r.StringResult);
        PromptResult k = Ed.E.GetKeywords(new PromptKeywordOptions(""\nChoose [Alpha/Beta] <Beta>: "", ""First Second""));
        Ed.W(""{0} {1}"", k.Status, k.StringResult);
    }
}", "KW\nhid\noff\nx\n\n\n");

            Assert.Contains("Pick [Undo/eXit] <eXit>: ", output);
            Assert.Contains("Point or option keyword required.", output);
            Assert.Equal(new[] { "Keyword Hidden", "Keyword Exit", "Keyword Exit", "OK Second" }, Marks(output));
        }

        /// <summary>
        /// Enter is refused first, then 0 draws the nonzero message and -2 the positive one, so
        /// only 3 is accepted. For the double prompt, Enter returns 1.5 because UseDefaultValue is
        /// set.
        /// </summary>
        [Fact]
        public void NumericOptionsRefuseZeroNegativeAndEnterUnlessAllowedAndEnterGivesTheDefault()
        {
            string output = Run(@"
public static class Commands
{
    [CommandMethod(""NUM"")]
    public static void Num()
    {
        PromptIntegerOptions io = new PromptIntegerOptions(""\nCount: "");
        io.AllowZero = false;
        io.AllowNegative = false;
        Ed.W(""{0}"", Ed.E.GetInteger(io));
        PromptDoubleOptions d = new PromptDoubleOptions(""\nScale: "");
        d.DefaultValue = 1.5;
        d.UseDefaultValue = true;
        Ed.W(""{0}"", Ed.E.GetDouble(d));
    }
}", "NUM\n\n0\n-2\n3\n\n");

            Assert.Contains("Value must be nonzero.", output);
            Assert.Contains("Value must be positive.", output);
            Assert.Equal(new[] { "(OK,3)", "(OK,1.5)" }, Marks(output));
        }

        /// <summary>
        /// WriteMessage adds no newline, so the two "|" messages join on one line. Regen prints its
        /// message and PostCommandPrompt a fresh prompt. Arguments run left to right, so
        /// InitCommandVersion(2) runs before GetCommandVersion, which then reports 2.
        /// </summary>
        [Fact]
        public void MessagesAndTheEditorsHostCallsReachTheCommandLine()
        {
            string output = Run(@"
public static class Commands
{
    [CommandMethod(""MSG"")]
    public static void Msg()
    {
        Ed.E.WriteMessage(""|plain"");
        Ed.E.WriteMessage(""|{0} of {1}"", 2, ""three"");
        Ed.E.Regen();
        Ed.E.ApplyCurDwgLayerTableChanges();
        Ed.E.PostCommandPrompt();
        Ed.W(""version {0} {1}"", Ed.E.InitCommandVersion(2), Ed.E.GetCommandVersion());
    }
}", "MSG\n");

            Assert.Contains("|plain|2 of three\nRegenerating model.\nCommand: \n|version 5100 2", output);
        }

        /// <summary>
        /// Once ON ends the host goes quiescent, and starting ASK makes it busy. The prompting
        /// handler sees the message with the keyword list already added and one keyword. "u"
        /// returns the Undo keyword and "4" the integer. The quiescent mark follows ASK and busy
        /// marks OFF starting. OFF removes every handler, so the second ASK adds no marks.
        /// </summary>
        [Fact]
        public void PromptEventsAreRaisedAroundEachPromptUntilTheLastHandlerIsRemoved()
        {
            string output = Run(@"
public static class Commands
{
    static void Prompting(object s, PromptPointOptionsEventArgs e) { Ed.W(""prompting {0} {1}"", e.Options.Message.Trim(), e.Options.Keywords.Count); }
    static void Prompted(object s, PromptPointResultEventArgs e) { Ed.W(""prompted {0}"", e.Result); }
    static void PromptedInt(object s, PromptIntegerResultEventArgs e) { Ed.W(""integer {0}"", e.Result); }
    static void Entering(object s, EventArgs e) { Ed.W(""quiescent""); }
    static void Leaving(object s, EventArgs e) { Ed.W(""busy""); }

    [CommandMethod(""ON"")]
    public static void On()
    {
        Ed.E.PromptingForPoint += Prompting;
        Ed.E.PromptedForPoint += Prompted;
        Ed.E.PromptedForInteger += PromptedInt;
        Ed.E.EnteringQuiescentState += Entering;
        Ed.E.LeavingQuiescentState += Leaving;
    }

    [CommandMethod(""OFF"")]
    public static void Off()
    {
        Ed.E.PromptingForPoint -= Prompting;
        Ed.E.PromptedForPoint -= Prompted;
        Ed.E.PromptedForInteger -= PromptedInt;
        Ed.E.EnteringQuiescentState -= Entering;
        Ed.E.LeavingQuiescentState -= Leaving;
    }

    [CommandMethod(""ASK"")]
    public static void Ask()
    {
        PromptPointOptions po = new PromptPointOptions(""\nPoint: "");
        po.Keywords.Add(""Undo"");
        Ed.E.GetPoint(po);
        Ed.E.GetInteger(""\nInteger: "");
    }
}", "ON\nASK\nu\n4\nOFF\nASK\n1,1\n5\n");

            Assert.Equal(new[] { "quiescent", "busy", "prompting Point [Undo]: 1", "prompted (Keyword,Undo)", "integer (OK,4)", "quiescent", "busy" }, Marks(output));
        }
    }
}
