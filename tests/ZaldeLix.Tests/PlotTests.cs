/*
 * These tests drive the host's plotting and publishing layer through plug-ins that are compiled
 * from C# source, loaded with NETLOAD inside a fresh host run, and that report through the command
 * line. Watcher and Dsd together give the first two tests a notification logger and a job file
 * listing the drawings. Each test then asserts one contiguous substring of the output, so both the
 * order and the exact formatting of every printed value matter.
 */
using System.IO;
using Xunit;

namespace ZaldeLix.Tests
{
    public class PlotTests
    {
        /// <summary>
        /// This text is prepended to each plug-in's source, so the classes in that source can use
        /// the layer's namespaces without qualifying them.
        /// </summary>
        private const string Usings = @"
using System;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.PlottingServices;
using EvnoTec.ZaldeLix.Publishing;
using EvnoTec.ZaldeLix.Runtime;
";

        /// <summary>
        /// A plug-in whose PLOTWATCH command prints every plot notification and whose PUB command
        /// publishes the DSD file in the foreground.
        /// </summary>
        private static string Watcher(string dsd)
        {
            // The dsd path is pasted into a verbatim string inside the plug-in, so a path
            // containing a double quote would not compile. All handlers share one static manager,
            // so PLOTWATCH and PLOTUNWATCH act on the same instance within a run. PUB sets
            // BACKGROUNDPLOT to 0 first, which is why the pages report ForegroundPlotting.
            return HostRun.Plugin(Usings + @"
public static class Commands
{
    static void P(string s) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(s); }
    static PlotReactorManager m = new PlotReactorManager();
    static void OnBeginPlot(object o, BeginPlotEventArgs e) { P(""|BeginPlot "" + e.PlotType); }
    static void OnBeginDocument(object o, BeginDocumentEventArgs e) { P(""|BeginDocument "" + e.DocumentName + "" "" + e.Copies + "" "" + e.PlotToFile + "" "" + Path(e.FileName)); }
    static void OnBeginPage(object o, BeginPageEventArgs e) { P(""|BeginPage "" + e.LastPage + "" "" + e.PlotPageInfo.EntityCount + "" "" + PlotFactory.ProcessPlotState); }
    static void OnEndPage(object o, EndPageEventArgs e) { P(""|EndPage "" + e.Status); }
    static void OnEndDocument(object o, EndDocumentEventArgs e) { P(""|EndDocument "" + e.Status); }
    static void OnEndPlot(object o, EndPlotEventArgs e) { P(""|EndPlot "" + e.Status); }
    static void OnPlotCancelled(object o, EventArgs e) { P(""|PlotCancelled""); }
    static void OnPageCancelled(object o, EventArgs e) { P(""|PageCancelled""); }
    static string Path(string f) { return System.IO.Path.GetFileName(f); }

    [CommandMethod(""PLOTWATCH"")]
    public static void Watch()
    {
        m.BeginPlot += OnBeginPlot; m.BeginDocument += OnBeginDocument; m.BeginPage += OnBeginPage; m.EndPage += OnEndPage;
        m.EndDocument += OnEndDocument; m.EndPlot += OnEndPlot; m.PlotCancelled += OnPlotCancelled; m.PageCancelled += OnPageCancelled;
    }

    [CommandMethod(""PLOTUNWATCH"")]
    public static void Unwatch()
    {
        m.BeginPlot -= OnBeginPlot; m.BeginDocument -= OnBeginDocument; m.BeginPage -= OnBeginPage; m.EndPage -= OnEndPage;
        m.EndDocument -= OnEndDocument; m.EndPlot -= OnEndPlot; m.PlotCancelled -= OnPlotCancelled; m.PageCancelled -= OnPageCancelled;
        m.EndPlot -= OnEndPlot;
    }

    [CommandMethod(""PUB"")]
    public static void Publish()
    {
        Application.SetSystemVariable(""BACKGROUNDPLOT"", 0);
        int status = Application.Publisher.PublishDsd(@""" + dsd + @""", null);
        P(""|status "" + status + "" "" + PlotFactory.ProcessPlotState);
    }
}");
        }

        /// <summary>
        /// Writes job.dsd into the given folder, replacing any earlier one. The file has a target
        /// of the given type writing job.dwf in that folder, two copies, and one Model-layout sheet
        /// per drawing.
        /// </summary>
        private static string Dsd(string folder, string type, params string[] drawings)
        {
            // NoOfCopies=2 is the value that BeginDocument later reports as Copies.
            string text = "[Target]\nType=" + type + "\nDWF=" + Path.Combine(folder, "job.dwf") + "\n[SheetSet Properties]\nNoOfCopies=2\n";
            for (int i = 0; i < drawings.Length; i++)
            {
                // Sheet names count from 1, so two drawings give the sections S1 and S2.
                text += "[DWF6Sheet:S" + (i + 1) + "]\nDWG=" + drawings[i] + "\nLayout=Model\n";
            }
            string path = Path.Combine(folder, "job.dsd");
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void APlotTheHostRunsRaisesTheNotificationsInOrderAndAnswersThePlotState()
        {
            string a = HostRun.Drawing("a.dwg");
            string b = HostRun.Drawing("b.dwg");
            // Each Drawing call creates its own folder, so the job file sits beside a only, and b
            // is reached by its full path.
            string dsd = Dsd(Path.GetDirectoryName(a), "1", a, b);
            // The typed lines are separate commands: load the plug-in, subscribe to the
            // notifications, then publish.
            string output = HostRun.Run("NETLOAD " + Watcher(dsd) + "\nPLOTWATCH\nPUB\n");

            // LastPage is False on the first page and True on the second. EntityCount is 0 because
            // the drawings are empty. Once publishing has finished, the plot state is back to
            // NotPlotting.
            Assert.Contains("|BeginPlot Plot|BeginDocument job 2 True job.dwf"
                + "|BeginPage False 0 ForegroundPlotting|EndPage Continue"
                + "|BeginPage True 0 ForegroundPlotting|EndPage Continue"
                + "|EndDocument Continue|EndPlot Continue|status 0 NotPlotting", output);
        }

        [Fact]
        public void AMissingDrawingCancelsPageAndPlotAndTheLastHandlerRemovedStopsTheNotifications()
        {
            string a = HostRun.Drawing("a.dwg");
            // The second sheet names a file that is never written, so only the last page meets the
            // missing drawing.
            string dsd = Dsd(Path.GetDirectoryName(a), "0", a, a + ".missing");
            string output = HostRun.Run("NETLOAD " + Watcher(dsd) + "\nPLOTWATCH\nPUB\nPLOTUNWATCH\nPUB\n");

            // The cancelled page ends with CanceledByCaller, and the cancellation carries on
            // through the document and the whole plot.
            Assert.Contains("|BeginPage True 0 ForegroundPlotting|PageCancelled|EndPage CanceledByCaller|PlotCancelled"
                + "|EndDocument CanceledByCaller|EndPlot CanceledByCaller|status 78 NotPlotting", output);
            // After PLOTUNWATCH, nothing is printed between the echoed PUB and its status line,
            // yet the status is unchanged: removing the handlers silences the notifications
            // without changing the result.
            Assert.Contains("PLOTUNWATCH\n\nCommand: PUB\n|status 78 NotPlotting", output);
        }

        [Fact]
        public void DsdDataEntriesAndPlotConfigInfoReadCopyAndKeepTheirOwnValues()
        {
            string a = HostRun.Drawing("a.dwg");
            string folder = Path.GetDirectoryName(a);
            // The sections are out of the usual order, with sheets before the target, and only the
            // first sheet has NPS. Its absence shows up as an empty field, and therefore a double
            // space, in the expected output.
            File.WriteAllText(Path.Combine(folder, "job.dsd"), "[DWF6Version]\nVer=1\n[DWF6Sheet:First]\nDWG=" + a + "\nLayout=Model\nNPS=Setup1\n"
                + "[DWF6Sheet:Second]\nDWG=" + a + "\nLayout=Layout1\n[Target]\nType=5\nOUT=" + folder
                + "\n[SheetSet Properties]\nIsSheetSet=TRUE\nSheetSet Name=Set\nNoOfCopies=3\nPlotStampOn=TRUE\n");
            // The handler checks copy semantics. CopyTo at index 1 leaves slot 0 null, Copy and
            // CopyFromUnmanagedObject give independent objects, and writing the second entry into
            // fromNative leaves the copied and original entries named First.
            string plugin = HostRun.Plugin(Usings + @"
public static class Commands
{
    static void P(object s) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(""|"" + s); }

    static void OnBegin(object o, AboutToBeginPublishingEventArgs e)
    {
        DsdData d = e.DsdData;
        P(d.SheetType + "" "" + d.MajorVersion + "" "" + d.NoOfCopies + "" "" + d.IsSheetSet + "" "" + d.SheetSetName + "" "" + d.PlotStampOn + "" "" + d.IsHomogeneous);
        DsdEntryCollection entries = d.GetDsdEntryCollection();
        foreach (DsdEntry x in entries) P(x.Title + "" "" + x.Layout + "" "" + x.Nps + "" "" + (x.DwgName == @""" + a + @"""));
        DsdEntry[] array = new DsdEntry[3];
        entries.CopyTo(array, 1);
        P(entries.Count + "" "" + (array[0] == null) + "" "" + array[2].Title);

        DsdData copy = d.Copy();
        copy.NoOfCopies = 7; copy.SheetType = SheetType.MultiDwf;
        P(d.NoOfCopies + "" "" + d.SheetType + "" "" + copy.NoOfCopies + "" "" + copy.SheetType + "" "" + copy.GetDsdEntryCollection().Count);

        DsdData fresh = new DsdData();
        P(fresh.GetDsdEntryCollection().Count + "" "" + fresh.NoOfCopies + "" "" + fresh.SheetType);
        DsdEntryCollection one = new DsdEntryCollection();
        fresh.SetDsdEntryCollection(DsdEntryCollection.CopyFromUnmanagedObject(entries.UnmanagedObject));
        P(fresh.GetDsdEntryCollection().Count + "" "" + one.Count);

        System.Collections.IEnumerator it = entries.GetEnumerator();
        it.MoveNext();
        DsdEntry first = (DsdEntry)it.Current;
        DsdEntry copied = first.Copy();
        DsdEntry fromNative = DsdEntry.CopyFromUnmanagedObject(first.UnmanagedObject);
        it.MoveNext();
        ((DsdEntry)it.Current).CopyToUnmanagedObject(fromNative.UnmanagedObject);
        P(copied.Title + "" "" + fromNative.Title + "" "" + first.Title + "" "" + it.MoveNext());
        try { object c = it.Current; } catch (InvalidOperationException) { P(""past end""); }
    }

    [CommandMethod(""DSD"")]
    public static void Run()
    {
        Application.Publisher.AboutToBeginPublishing += OnBegin;
        Application.Publisher.PublishDsd(@""" + Path.Combine(folder, "job.dsd") + @""", null);

        PlotConfigInfo info = new PlotConfigInfo();
        P(info.DeviceType + "" ["" + info.DeviceName + info.FullPath + ""]"");
        info.DeviceType = DeviceType.PC3File;
        PlotConfigInfo clone = (PlotConfigInfo)info.Clone();
        info.DeviceType = DeviceType.OneOffConfig;
        P(clone.DeviceType + "" "" + info.DeviceType);

        IntPtr engine = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
        System.Runtime.InteropServices.Marshal.WriteInt64(engine, 42);
        P(System.Runtime.InteropServices.Marshal.ReadInt64(PlotEngine.CopyFromUnmanagedObject(engine).UnmanagedObject));
    }
}");
            // DSD subscribes before publishing, so the DsdData lines come before the
            // PlotConfigInfo and PlotEngine lines.
            string output = HostRun.Run("NETLOAD " + plugin + "\nDSD\n");

            // Worked trace: the copy set to 7 copies and MultiDwf leaves the original at 3 and
            // SinglePdf. A new DsdData starts with 0 entries, 1 copy and SingleDwf. The enumerator
            // is exhausted after two entries, and reading past the end throws.
            Assert.Contains("|SinglePdf 1 3 True Set True False|First Model Setup1 True|Second Layout1  True|2 True Second"
                + "|3 SinglePdf 7 MultiDwf 2|0 1 SingleDwf|2 0|First Second First False|past end"
                + "|Uninitialized []|PC3File OneOffConfig|42", output);
        }
    }
}
