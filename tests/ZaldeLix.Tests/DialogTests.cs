using System.IO;
using Xunit;

namespace ZaldeLix.Tests
{
    public class DialogTests
    {
        private const string Usings = @"
using System;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows;
using Application = EvnoTec.ZaldeLix.ApplicationServices.Application;
using OpenFileDialog = EvnoTec.ZaldeLix.Windows.OpenFileDialog;
using SaveFileDialog = EvnoTec.ZaldeLix.Windows.SaveFileDialog;
using ColorDialog = EvnoTec.ZaldeLix.Windows.ColorDialog;
public static class Out
{
    public static void W(object text) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(""|"" + text); }
}
public static class Commands
{
    [CommandMethod(""DLG"")]
    public static void Dialog()
    {
";

        /// <summary>
        /// Runs the dialog code as a command, answering the dialog with the typed lines.
        /// </summary>
        private static string Run(string body, string typed)
        {
            string plugin = HostRun.Plugin(Usings + body + "\n    }\n}", "System.Windows.Forms.dll", "System.Drawing.dll");
            return HostRun.Run("NETLOAD " + plugin + "\nDLG\n" + typed).Replace("\r", "");
        }

        [Fact]
        public void TheColorDialogOffersItsTabsAndReturnsTheTypedColor()
        {
            string output = Run(@"
        ColorDialog d = new ColorDialog();
        d.SetDialogTabs(ColorDialog.ColorTabs.ACITab | ColorDialog.ColorTabs.TrueColorTab);
        d.IncludeByBlockByLayer = false;
        Out.W(d.ShowDialog() + "" "" + d.Color.ColorNameForDisplay + "" "" + d.Color.ColorIndex);
        d.Color = Color.FromColorIndex(ColorMethod.ByAci, 21);
        Out.W(d.ShowDialog() + "" "" + d.Color);
        Out.W(d.ShowDialog() + "" "" + d.Color);", "bylayer\n300\n3\n255,128,0\n^C\n");

            Assert.Contains("True Color: red,green,blue", output);
            Assert.DoesNotContain("Color Books", output);
            Assert.DoesNotContain(", ByLayer, ByBlock", output);
            Assert.Contains("Color <white>: bylayer\nInvalid color.\nColor <white>: 300\nInvalid color.\nColor <white>: 3\n|OK green 3", output);
            Assert.Contains("Color <21>: 255,128,0\n|OK 255,128,0", output);
            Assert.Contains("|Cancel 255,128,0", output);
        }

        [Fact]
        public void TheLinetypeDialogListsTheDrawingsLinetypes()
        {
            string output = Run(@"
        LinetypeDialog d = new LinetypeDialog();
        Out.W(d.ShowDialog() + "" null="" + d.Linetype.IsNull);
        d.IncludeByBlockByLayer = false;
        Out.W(d.ShowDialog() + "" null="" + d.Linetype.IsNull);
        Out.W(d.ShowDialog());", "continuous\n1\n\n");

            Assert.Contains("  1. ByBlock\n  2. ByLayer\n  3. Continuous  Solid line\nLinetype: continuous\n|OK null=False", output);
            Assert.Contains("  1. Continuous  Solid line  (current)\nLinetype: 1\n|OK null=False", output);
            Assert.Contains("*Cancel*\n|Cancel", output);
        }

        [Fact]
        public void TheLineWeightDialogTakesANumberANameOrMillimetres()
        {
            string output = Run(@"
        LineWeightDialog d = new LineWeightDialog();
        Out.W(d.ShowDialog() + "" "" + d.LineWeight);
        Out.W(d.ShowDialog() + "" "" + d.LineWeight);
        d.IncludeByBlockByLayer = false;
        Out.W(d.ShowDialog() + "" "" + d.LineWeight);", "0.25\nbylayer\nbyblock\n1\n");

            Assert.Contains("  3. Default  (current)", output);
            Assert.Contains("Lineweight: 0.25\n|OK LineWeight025", output);
            Assert.Contains("Lineweight: bylayer\n|OK ByLayer", output);
            Assert.Contains("Lineweight: byblock\nNo such item.\nLineweight: 1\n|OK ByLineWeightDefault", output);
        }

        [Fact]
        public void ThePlotStyleDialogListsTheDrawingsPlotStyles()
        {
            string output = Run(@"
        PlotStyleDialog d = new PlotStyleDialog();
        Out.W(d.ShowDialog() + "" "" + d.PlotStyle);", "3\n");

            Assert.Contains("  1. ByLayer\n  2. ByBlock\n  3. Normal\nPlot style: 3\n|OK Normal", output);
        }

        [Fact]
        public void TheTransparencyDialogAcceptsZeroToNinety()
        {
            string output = Run(@"
        LayerTransparencyDialog d = new LayerTransparencyDialog();
        d.Percent = 10;
        Out.W(d.ShowDialog() + "" "" + d.Percent);", "95\n40\n");

            Assert.Contains("Transparency value (0-90) <10>: 95\nRequires an integer between 0 and 90.\n", output);
            Assert.Contains("|OK 40", output);
        }

        [Fact]
        public void TheOpenFileDialogReturnsTheExistingFilesChosen()
        {
            string folder = Path.GetDirectoryName(HostRun.Drawing("a.dwg"));
            File.WriteAllText(Path.Combine(folder, "b.dwg"), "");
            File.WriteAllText(Path.Combine(folder, "c.txt"), "");
            string output = Run(@"
        OpenFileDialog d = new OpenFileDialog(""Pick drawings"", @""" + Path.Combine(folder, "a.dwg") + @""", ""dwg;dxf"", ""PickTest"", OpenFileDialog.OpenFileDialogFlags.AllowMultiple | OpenFileDialog.OpenFileDialogFlags.NoUrls);
        DialogResult r = d.ShowDialog();
        Out.W(r + "" "" + d.GetFilenames().Length + "" "" + System.IO.Path.GetFileName(d.Filename));
        Out.W(d.ShowDialog() + "" "" + d.GetFilenames().Length);", "missing.dwg\nc.txt\na.dwg; b.dwg\n\n");

            Assert.Contains("Pick drawings\n  Look in: " + folder + "\n  Files of type: *.dwg;*.dxf\n  Options: multiple selection, no URLs\n", output);
            Assert.Contains("Can't find the file \"" + Path.Combine(folder, "missing.dwg") + "\".", output);
            Assert.Contains("The file must be of type *.dwg;*.dxf.", output);
            Assert.Contains("|OK 2 a.dwg", output);
            Assert.Contains("|Cancel 2", output);
        }

        [Fact]
        public void TheSaveFileDialogAddsTheExtensionAndAsksBeforeReplacing()
        {
            string folder = Path.GetDirectoryName(HostRun.Drawing("a.dwg"));
            string output = Run(@"
        SaveFileDialog d = new SaveFileDialog(""Save as"", @""" + Path.Combine(folder, "new.dwg") + @""", ""dwg"", ""SaveTest"", (SaveFileDialog.SaveFileDialogFlags)0);
        Out.W(d.ShowDialog() + "" "" + System.IO.Path.GetFileName(d.Filename));
        d = new SaveFileDialog(""Save as"", @""" + Path.Combine(folder, "new.dwg") + @""", ""dwg"", ""SaveTest"", SaveFileDialog.SaveFileDialogFlags.DoNotWarnIfFileExist);
        Out.W(d.ShowDialog() + "" "" + System.IO.Path.GetFileName(d.Filename));", "a\nno\nb\na\n");

            Assert.Contains("a.dwg already exists. Replace it? [Yes/No] <No>: no\nFile name <new.dwg>: b\n|OK b.dwg", output);
            Assert.Contains("  Options: no overwrite prompt\nFile name <new.dwg>: a\n|OK a.dwg", output);
        }

        [Fact]
        public void TheOpenFileOrFolderDialogCanChooseAFolder()
        {
            string folder = Path.GetDirectoryName(HostRun.Drawing("a.dwg"));
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            string output = Run(@"
        OpenFileOrFolderDialog d = new OpenFileOrFolderDialog(""Pick a folder"", @""" + Path.Combine(folder, "a.dwg") + @""", """", ""FolderTest"", OpenFileDialog.OpenFileDialogFlags.AllowFoldersOnly);
        Out.W(d.ShowDialog() + "" "" + d.FileOrFoldername);", "nothere\nsub\n");

            Assert.Contains("Files of type: folders\n  Options: folders only\nFolder name <a.dwg>: nothere\nCan't find the folder", output);
            Assert.Contains("|OK " + Path.Combine(folder, "sub"), output);
        }
    }
}
