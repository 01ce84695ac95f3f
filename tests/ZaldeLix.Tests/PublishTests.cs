/*
 * Drives the host's publisher with job files written by the tests and checks the order of its
 * events, the private data they carry, the status codes and the files produced. Plugin wraps given
 * command methods in a Commands class whose WATCH command attaches a printing handler to every
 * event of the static pub field; Command writes the source of one such method. The background
 * handler writes a "My App" private section that the begin handler reads back with a section from
 * the job file, so Key=42 appears only when a background publish came first.
 */
using System.IO;
using Xunit;

namespace ZaldeLix.Tests
{
    public class PublishTests
    {
        /// <summary>
        /// Adds System.Collections to the plotting usings for Hashtable and IDictionaryEnumerator.
        /// </summary>
        private const string Usings = @"
using System;
using System.Collections;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.PlottingServices;
using EvnoTec.ZaldeLix.Publishing;
using EvnoTec.ZaldeLix.Runtime;
";

        /// <summary>
        /// WATCH subscribes to the publisher's events (each prints its name), UNWATCH removes the
        /// AboutToBeginPublishing handler; the other commands are given.
        /// </summary>
        private static string Plugin(string commands)
        {
            // UNWATCH detaches only OnBegin, since the lambdas have no name to remove them by;
            // later publishes print every other event. Reading the absent "Nothing" section prints
            // False because its enumerator yields no items.
            return HostRun.Plugin(Usings + @"
public static class Commands
{
    static void P(object s) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(""|"" + s); }
    static Publisher pub = Application.Publisher;

    static void OnBackground(object o, AboutToBeginBackgroundPublishingEventArgs e)
    {
        P(""Background "" + e.DsdData.GetDsdEntryCollection().Count);
        Hashtable section = new Hashtable();
        section[""Key""] = 42;
        e.WritePrivateSection(""My App"", section.GetEnumerator());
    }
    static void OnBegin(object o, AboutToBeginPublishingEventArgs e)
    {
        IDictionaryEnumerator mine = e.ReadPrivateSection(""My App"");
        while (mine.MoveNext()) P(""Begin "" + mine.Key + ""="" + mine.Value);
        IDictionaryEnumerator file = e.ReadPrivateSection(""From File"");
        while (file.MoveNext()) P(""Begin "" + file.Key + ""="" + file.Value);
        P(""Begin none="" + e.ReadPrivateSection(""Nothing"").MoveNext());
    }
    static void OnSheet(object o, BeginPublishingSheetEventArgs e) { P(""Sheet "" + e.DsdEntry.Title + "" "" + System.IO.Path.GetFileName(e.DsdEntry.DwgName) + "" "" + PlotFactory.ProcessPlotState); }

    [CommandMethod(""WATCH"")]
    public static void Watch()
    {
        pub.AboutToBeginBackgroundPublishing += OnBackground;
        pub.AboutToBeginPublishing += OnBegin;
        pub.BeginPublishingSheet += OnSheet;
        pub.BeginSheet += (o, e) => P(""BeginSheet"");
        pub.EndSheet += (o, e) => P(""EndSheet"");
        pub.BeginEntity += (o, e) => P(""BeginEntity"");
        pub.EndEntity += (o, e) => P(""EndEntity"");
        pub.BeginAggregation += (o, e) => P(""Aggregation"");
        pub.AboutToEndPublishing += (o, e) => P(""AboutToEnd"");
        pub.AboutToMoveFile += (o, e) => P(""Move"");
        pub.EndPublish += (o, e) => P(""End"");
        pub.CancelledOrFailedPublishing += (o, e) => P(""Failed"");
        pub.InitPublishOptionsDialog += (o, e) => P(""InitOptions"");
    }

    [CommandMethod(""UNWATCH"")]
    public static void Unwatch() { pub.AboutToBeginPublishing -= OnBegin; }
" + commands + @"
}");
        }

        /// <summary>
        /// Command("PUB", "x();") gives "[CommandMethod(\"PUB\")] public static void PUB() { x();
        /// }", so name must be a valid C# identifier and body complete statements.
        /// </summary>
        private static string Command(string name, string body)
        {
            return "[CommandMethod(\"" + name + "\")] public static void " + name + "() { " + body + " }\n";
        }

        /// <summary>
        /// With BACKGROUNDPLOT untouched the job runs in the background: the background handler
        /// sees two entries, each sheet prints BackgroundPlotting, one Move is reported per sheet
        /// file, and PublishDsd returns 0. Each sheet leaves a title-named .dwf under OUT. "\r" is
        /// dropped before comparing, so the check holds with either line ending.
        /// </summary>
        [Fact]
        public void ABackgroundPublishRaisesThePublishSequenceCarriesPrivateSectionsAndWritesAFilePerSheet()
        {
            string a = HostRun.Drawing("a.dwg");
            string b = HostRun.Drawing("b.dwg");
            string folder = Path.GetDirectoryName(a);
            string output = Path.Combine(folder, "out");
            string dsd = Path.Combine(folder, "job.dsd");
            File.WriteAllText(dsd, "[DWF6Sheet:One]\nDWG=" + a + "\nLayout=Model\n[DWF6Sheet:Two]\nDWG=" + b + "\nLayout=Layout1\n"
                + "[Target]\nType=0\nOUT=" + output + "\n[From File]\nA=1\n");
            string run = HostRun.Run("NETLOAD " + Plugin(Command("PUB", "P(pub.PublishDsd(@\"" + dsd + "\", null));")) + "\nWATCH\nPUB\n");

            Assert.Contains("|Background 2|Begin Key=42|Begin A=1|Begin none=False"
                + "|Sheet One a.dwg BackgroundPlotting|BeginSheet|EndSheet|Sheet Two b.dwg BackgroundPlotting|BeginSheet|EndSheet"
                + "|AboutToEnd|Move|Move|End|0", run);
            Assert.Equal("Sheet: One\nDrawing: " + a + "\nLayout: Model\n", File.ReadAllText(Path.Combine(output, "One.dwf")).Replace("\r", ""));
            Assert.Contains("Layout: Layout1", File.ReadAllText(Path.Combine(output, "Two.dwf")));
        }

        /// <summary>
        /// The drawing goes to HostRun.Run along with the script. SELOVER publishes in the
        /// background, and its sheet, titled plan-Model from drawing and layout, goes into one
        /// aggregated plan.dwf beside the drawing. SEL sets BACKGROUNDPLOT to 0 and passes false,
        /// so it runs in the foreground. There, no background event fires, so Key=42 is absent, and
        /// no BeginSheet, EndSheet or Aggregation appears. The output is plan-Model.plt.
        /// </summary>
        [Fact]
        public void SelectedLayoutsGoToOneAggregatedDwfWithOverrideAndToThePageSetupDeviceWithout()
        {
            string drawing = HostRun.Drawing("plan.dwg");
            string folder = Path.GetDirectoryName(drawing);
            string run = HostRun.Run("NETLOAD " + Plugin(Command("SELOVER", "pub.PublishSelectedLayouts(true);")
                + Command("SEL", "Application.SetSystemVariable(\"BACKGROUNDPLOT\", 0); pub.PublishSelectedLayouts(false);"))
                + "\nWATCH\nSELOVER\nSEL\n", drawing);

            Assert.Contains("SELOVER\n|Background 1|Begin Key=42|Begin none=False|Sheet plan-Model plan.dwg BackgroundPlotting|BeginSheet|EndSheet|Aggregation|AboutToEnd|Move|End", run);
            Assert.Contains("SEL\n|Begin none=False|Sheet plan-Model plan.dwg ForegroundPlotting|AboutToEnd|Move|End", run);
            Assert.Contains("Sheet: plan-Model\nDrawing: " + drawing + "\nLayout: Model", File.ReadAllText(Path.Combine(folder, "plan.dwf")).Replace("\r", ""));
            Assert.True(File.Exists(Path.Combine(folder, "plan-Model.plt")));
        }

        /// <summary>
        /// NOFILE names a job that does not exist and returns 78 with no event lines. BAD holds
        /// only a type 9 target and returns 182. MISSING points at an absent drawing and runs after
        /// UNWATCH, so it prints the background and sheet events without Begin lines, then Failed,
        /// and returns 78 with no missing.pdf written.
        /// </summary>
        [Fact]
        public void AJobThatCannotBeReadOrPlottedFailsWithItsStatusAndAnEventWithoutHandlersIsNotRaised()
        {
            string a = HostRun.Drawing("a.dwg");
            string folder = Path.GetDirectoryName(a);
            string bad = Path.Combine(folder, "bad.dsd");
            File.WriteAllText(bad, "[Target]\nType=9\n");
            string missing = Path.Combine(folder, "missing.dsd");
            File.WriteAllText(missing, "[DWF6Sheet:Gone]\nDWG=" + a + ".gone\n[Target]\nType=6\n");
            string run = HostRun.Run("NETLOAD " + Plugin(
                Command("NOFILE", "P(pub.PublishDsd(@\"" + folder + "/none.dsd\", null));")
                + Command("BAD", "P(pub.PublishDsd(@\"" + bad + "\", null));")
                + Command("MISSING", "P(pub.PublishDsd(@\"" + missing + "\", null));"))
                + "\nWATCH\nNOFILE\nBAD\nUNWATCH\nMISSING\n");

            Assert.Contains("NOFILE\n|78", run);
            Assert.Contains("BAD\n|182", run);
            Assert.Contains("MISSING\n|Background 1|Sheet Gone a.dwg.gone BackgroundPlotting|Failed|78", run);
            Assert.False(File.Exists(Path.Combine(folder, "missing.pdf")));
        }
    
        /// <summary>
        /// KEEP publishes once in the foreground with a temporary handler that keeps a copy of the
        /// job data, and must run before DLG, which reads that static copy. WATCH comes after KEEP,
        /// so KEEP's publish prints nothing. The options dialog prompts for the DWF name with
        /// first.dwf as default, and ^C leaves DestinationName unchanged. In the publish dialog "o"
        /// reopens the options, where the second path is typed. Enter then takes Publish, run in
        /// the foreground since KEEP set BACKGROUNDPLOT to 0, writing second.dwf.
        /// </summary>
        [Fact]
        public void ThePublishDialogPublishesTheJobAndItsOptionsButtonOpensTheOptionsDialog()
        {
            string a = HostRun.Drawing("a.dwg");
            string folder = Path.GetDirectoryName(a);
            string dsd = Path.Combine(folder, "job.dsd");
            File.WriteAllText(dsd, "[DWF6Sheet:One]\nDWG=" + a + "\nLayout=Model\n[Target]\nType=1\nDWF=" + Path.Combine(folder, "first.dwf") + "\n");
            string second = Path.Combine(folder, "second.dwf");
            string run = HostRun.Run("NETLOAD " + Plugin(@"
    static DsdData kept;
    static void Keep(object o, AboutToBeginPublishingEventArgs e) { kept = e.DsdData.Copy(); }
" + Command("KEEP", "Application.SetSystemVariable(\"BACKGROUNDPLOT\", 0); pub.AboutToBeginPublishing += Keep; pub.PublishDsd(@\"" + dsd + "\", null); pub.AboutToBeginPublishing -= Keep;")
                + Command("DLG", "pub.ShowDwfOptionsDialog(kept, null, \"DWF options\"); P(System.IO.Path.GetFileName(kept.DestinationName));"
                    + "System.Collections.Specialized.StringCollection names = new System.Collections.Specialized.StringCollection(); names.Add(\"Setup1\");"
                    + "pub.ShowPublishDialog(kept, null, names, null, \"DWF options\", \"Options\"); P(\"done\");"))
                + "\nKEEP\nWATCH\nDLG\n^C\no\n" + second + "\n\n");

            Assert.Contains("|InitOptions\nDWF options\nDWF file name <" + Path.Combine(folder, "first.dwf") + ">: ^C\n|first.dwf", run);
            Assert.Contains("\nPublish\n  One (" + a + ", Model)\nPage setups: Setup1\nEnter an option [Publish/Options/Cancel] <Publish>: o\n|InitOptions", run);
            Assert.Contains("<Publish>: \n|Begin none=False|Sheet One a.dwg ForegroundPlotting|BeginSheet|EndSheet|Aggregation|AboutToEnd|Move|End|done", run);
            Assert.True(File.Exists(second));
        }
    }
}
