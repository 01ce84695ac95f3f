/*
 * Covers internal host services that plugins reach: task dialogs answered from the command line,
 * main-window sizing events, the color theme event, block stream notifications and recent-block
 * paths, service locators, and owner-drawn WinForms controls. Each test compiles a plugin from
 * Usings, any extra using lines and the Out helper. It loads the plugin with NETLOAD, runs a short
 * script, and matches bar-prefixed fragments in the output.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ZaldeLix.Tests
{
    public class InternalTests
    {
        /// <summary>
        /// This is the shared start of every plugin source here. Tests needing more namespaces
        /// insert their using lines between this and Write, because using directives must come
        /// before any type declaration.
        /// </summary>
        private const string Usings = @"
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Internal;
using EvnoTec.ZaldeLix.Runtime;
";

        /// <summary>
        /// Out.W writes to the active document's editor without a newline, which is why every
        /// message starts with a bar the assertions can anchor on.
        /// </summary>
        private const string Write = @"
public static class Out
{
    public static void W(string text) { EvnoTec.ZaldeLix.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(text); }
}
";

        [Fact]
        public void TaskDialogsShowTheirDefinitionFilledInAndReturnTheChosenButton()
        {
            string plugin = HostRun.Plugin(Usings + Write + @"
public static class Commands
{
    [CommandMethod(""TDCOPY"")]
    public static void Copy() { Out.W(""|copy "" + ZcadTaskDialogs.ShowDuplicateNameCopyReplaceTD(""layer"", ""Walls"", ""Walls (2)"", IntPtr.Zero)); }

    [CommandMethod(""TDLAYER"")]
    public static void Layer() { Out.W(""|layer "" + ZcadTaskDialogs.ShowCurrentLayerOff()); }
}");
            // Script trace: the first TDCOPY gets xyz, which prints Invalid choice and asks again,
            // then gets replace. TDLAYER takes an empty line, accepting its default. The second
            // TDCOPY is cancelled with ^C.
            string output = HostRun.Run("NETLOAD " + plugin + "\nTDCOPY\nxyz\nreplace\nTDLAYER\n\nTDCOPY\n^C\n");

            Assert.Contains("A layer named \"Walls\" already exists.", output);
            Assert.Contains("Copy it as \"Walls (2)\", or replace the existing one?", output);
            Assert.Contains("Invalid choice.", output);
            Assert.Contains("The current layer is turned off.", output);
            // The regex captures word, space and digits after each bar. Replace and the TDLAYER
            // default both return 1002, and the cancelled dialog returns 2.
            Assert.Equal(new[] { "copy 1002", "layer 1002", "copy 2" }, Regex.Matches(output, @"\|(\w+ \d+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray());
        }

        [Fact]
        public void SizingTheMainWindowReachesTheApplicationEventManager()
        {
            // Sizing is triggered by setting ClientSize on the Form found with Control.FromHandle
            // for the main window handle. The cast requires the host's main window to be a
            // WinForms Form.
            string plugin = HostRun.Plugin(Usings + @"
using System.Drawing;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.Internal.Reactors;
using CoreApplication = EvnoTec.ZaldeLix.ApplicationServices.Core.Application;
" + Write + @"
public static class Commands
{
    [CommandMethod(""SIZEMAIN"")]
    public static void SizeMain()
    {
        IntPtr main = CoreApplication.MainWindow.Handle;
        ApplicationEventManager events = ApplicationEventManager.Instance();
        events.ApplicationMainWindowSized += (s, e) => Out.W(""|main "" + e.State + "" "" + e.Width + ""x"" + e.Height);
        events.WindowSized += (s, hWnd, e) => Out.W(""|window "" + (hWnd == main));
        events.ApplicationDocumentFrameChanged += (s, e) => Out.W(""|frame"");
        Out.W(""|windows "" + EvnoTec.ZaldeLix.ApplicationServices.Application.DocumentWindowCollection.Count);
        Form frame = (Form)Control.FromHandle(main);
        frame.ClientSize = new Size(640, 480);
    }
}", "System.Windows.Forms.dll", "System.Drawing.dll");
            // FLOATWINDOW runs after the sizing command. The frame assertion below only checks
            // that a frame event appears somewhere in the output.
            string output = HostRun.Run("NETLOAD " + plugin + "\nSIZEMAIN\nFLOATWINDOW\n");

            // The reported size is the 640x480 client size just set, with the window state Normal.
            Assert.Contains("|main Normal 640x480", output);
            Assert.Contains("|window True", output);
            Assert.Contains("|frame", output);
        }

        [Fact]
        public void ChangingTheColorThemeRaisesColorThemeChangedOnce()
        {
            // CLAYER is changed before COLORTHEME. With the Single assertion, this shows that an
            // unrelated system variable does not raise ColorThemeChanged, while the theme change
            // raises it exactly once and the handler already reads the new value 1.
            string plugin = HostRun.Plugin(Usings + Write + @"
public static class Commands
{
    [CommandMethod(""THEME"")]
    public static void Theme()
    {
        ActiveThemeColor.Instance().ColorThemeChanged += (s, e) => Out.W(""|theme "" + Application.GetSystemVariable(""COLORTHEME""));
        Application.SetSystemVariable(""CLAYER"", ""0"");
        Application.SetSystemVariable(""COLORTHEME"", 1);
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nTHEME\n");

            Assert.Single(Regex.Matches(output, @"\|theme").Cast<Match>());
            Assert.Contains("|theme 1", output);
        }

        [Fact]
        public void BlockStreamEventsReachTheirHandlersAndRecentBlocksResolveInTheSyncFolder()
        {
            // blockSyncFolderGetter is a static hook set to return /sync before a Context subclass
            // is created and disposed. That /sync root is what the cloud recent-block path below
            // starts with.
            string plugin = HostRun.Plugin(Usings + Write + @"
public sealed class Context : OnBoardingStateContextBase { }

public static class Commands
{
    [CommandMethod(""BLOCKS"")]
    public static void Blocks()
    {
        OnBoardingStateContextBase.blockSyncFolderGetter = () => ""/sync"";
        new Context().Dispose();
        BlockStreamUtils.BlockLibraryPathChanged += (s, e) => Out.W(""|library "" + e.BlockLibraryPath);
        BlockStreamUtils.BlockPaletteNeedUpdate += (s, e) => Out.W(""|palette "" + e.PaletteName);
        BlockStreamUtils.notifyBlockLibraryPathChanged(""/blocks"");
        BlockStreamUtils.notifyBlockPaletteNeedUpdate(""Recent"");
        Out.W(""|cloud "" + BlockStreamUtils.combineRecentBlocksPath(new Dictionary<string, string> { { ""path"", ""doors/door.dwg"" }, { ""provider"", ""cloud"" }, { ""provider_identifier"", ""a@b.c"" } }));
        Out.W(""|local "" + BlockStreamUtils.combineRecentBlocksPath(new Dictionary<string, string> { { ""path"", ""/blocks/door.dwg"" }, { ""provider"", """" }, { ""provider_identifier"", """" } }));
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nBLOCKS\n");

            Assert.Contains("|library /blocks", output);
            Assert.Contains("|palette Recent", output);
            // A cloud entry combines as sync folder, provider, provider_identifier and path,
            // joined with slashes. With an empty provider the path comes back unchanged, as the
            // local assertion shows.
            Assert.Contains("|cloud /sync/cloud/a@b.c/doors/door.dwg", output);
            Assert.Contains("|local /blocks/door.dwg", output);
        }

        [Fact]
        public void ServiceLocatorsHandOutTheServiceAnExtensionRegistered()
        {
            // The Printing extension registers itself as CloudPrintingServiceManager.Host in
            // Initialize, which runs on NETLOAD, so SERVICES reads back the instance it
            // registered.
            string plugin = HostRun.Plugin(Usings + Write + @"
public sealed class Printing : ICloudPrintingService, IExtensionApplication
{
    public void Initialize() { CloudPrintingServiceManager.Host = this; }
    public void Terminate() { }
    public HPPrinter[] ListHPPrinters() { return new[] { new HPPrinter { PrinterName = ""Office"" } }; }
    public HPPrinterPlotResult PlotHPPrinter(string pdfFilePath, HPPrinter printer, HPPrinterPlotOption option) { return null; }
    public bool ShowHPUserLoginDialog() { return false; }
}

public static class Commands
{
    [CommandMethod(""SERVICES"")]
    public static void Services()
    {
        Out.W(""|printer "" + CloudPrintingServiceManager.Host.ListHPPrinters()[0].PrinterName);
        Out.W(""|navisworks "" + NavisworksServiceManager.Host.GetType().Name);
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nSERVICES\n");

            Assert.Contains("|printer Office", output);
            // The plugin never sets NavisworksServiceManager.Host, yet it yields an instance, and
            // only its type name is checked.
            Assert.Contains("|navisworks ZcNavisworksService", output);
        }

        [Fact]
        public void TheInternalControlsShowInAWindowAndOwnerDrawnItemsReachTheirHandlers()
        {
            // OwnerDrawFixed routes item painting to DrawItem. The command pumps messages with
            // DoEvents up to 50 times, 10 ms apart (about half a second), and stops as soon as a
            // draw has been counted.
            string plugin = HostRun.Plugin(Usings + @"
using System.Windows.Forms;
" + Write + @"
public static class Commands
{
    [CommandMethod(""CONTROLS"")]
    public static void Controls()
    {
        Form form = new Form();
        OwnerDrawComboBox combo = new OwnerDrawComboBox();
        combo.DrawMode = DrawMode.OwnerDrawFixed;
        combo.DropDownStyle = ComboBoxStyle.DropDownList;
        combo.Items.Add(""Red"");
        combo.SelectedIndex = 0;
        int drawn = 0;
        combo.DrawItem += (s, e) => drawn++;
        GroupControl group = new GroupControl();
        PreviewControl preview = new PreviewControl();
        TableStylePreview table = new TableStylePreview();
        form.Controls.AddRange(new Control[] { combo, group, preview, table });
        form.Show();
        for (int i = 0; i < 50 && drawn == 0; i++)
        {
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        Out.W(""|drawn "" + (drawn > 0));
        Out.W(""|shown "" + (group.IsHandleCreated && preview.IsHandleCreated && table.IsHandleCreated));
        form.Close();
    }
}", "System.Windows.Forms.dll", "System.Drawing.dll");
            string output = HostRun.Run("NETLOAD " + plugin + "\nCONTROLS\n");

            // drawn shows the owner-drawn combo painted at least one item. shown shows the other
            // three internal controls created window handles once the form was shown.
            Assert.Contains("|drawn True", output);
            Assert.Contains("|shown True", output);
        }
    }
}
