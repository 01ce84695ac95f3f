/*
 * Drives the host's window layer from plug-in commands. Run compiles Usings plus a source against
 * extra framework assemblies, NETLOADs it, and then types the given lines. Those lines mix the
 * plug-in's own commands with host commands such as RIGHTCLICKTAB, CLICKSTATUS, BUBBLE,
 * FLOATWINDOW and RIGHTCLICK. Each typed line answers the next command or prompt, so their order
 * decides what every test sees. Plug-in code prints through Out.W, and the assertions look for
 * runs of those |-prefixed messages in the output.
 */
using Xunit;

namespace ZaldeLix.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Out sits beside the using directives, so every class in a generated source can print
        /// through it. The alias fixes Application to the ApplicationServices class, whatever the
        /// other imported namespaces contain.
        /// </summary>
        private const string Usings = @"
using System;
using System.Drawing;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows;
using Application = EvnoTec.ZaldeLix.ApplicationServices.Application;
public static class Out
{
    public static void W(object text) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(""|"" + text); }
}
";

        /// <summary>
        /// Needed to compile Point, Size, Icon, Bitmap and the Forms controls, and
        /// System.Windows.Point for the device-independent location.
        /// </summary>
        private static readonly string[] References = { "System.Drawing.dll", "System.Windows.Forms.dll", "WindowsBase.dll" };


        /// <summary>
        /// typed is appended right after NETLOAD, so each of its commands and answers needs a
        /// trailing newline to be read.
        /// </summary>
        private static string Run(string source, string typed)
        {
            return HostRun.Run("NETLOAD " + HostRun.Plugin(Usings + source, References) + "\n" + typed);
        }

        [Fact]
        public void TheMainWindowIsAWindowWhosePlaceSizeIconAndVisibilityReadBack()
        {
            string output = Run(@"
public static class Commands
{
    [CommandMethod(""WIN"")]
    public static void Win()
    {
        Window w = Application.MainWindow;
        w.Location = new Point(20, 30);
        w.Size = new Size(800, 600);
        Out.W(""loc="" + w.Location.X + "","" + w.Location.Y + "" size="" + w.Size.Width + ""x"" + w.Size.Height);
        w.DeviceIndependentLocation = new System.Windows.Point(40, 50);
        Out.W(""dil="" + w.DeviceIndependentLocation.X + "","" + w.DeviceIndependentLocation.Y + "" dis="" + w.DeviceIndependentSize.Width + "" scale="" + Window.GetDeviceIndependentScale(w.Handle).X);
        WindowExtension.SetSize(w, new Size(640, 480));
        Out.W(""ext="" + WindowExtension.GetSize(w).Width + "" handle="" + (w.Handle != IntPtr.Zero) + "" visible="" + w.Visible);
        w.Icon = Icon.FromHandle(new Bitmap(16, 16).GetHicon());
        Out.W(""icon="" + w.Icon.Width + "" app="" + Visuals.ApplicationIcon.Width);
        w.Visible = false;
        Out.W(""hidden="" + !w.Visible);
    }
}", "WIN\n");

            // Location and size read back as set. At scale 1 the device-independent values equal
            // the pixel ones. SetSize through WindowExtension gives a width of 640. Both icons are
            // 16 wide, and hiding reads back as not visible.
            Assert.Contains("|loc=20,30 size=800x600|dil=40,50 dis=800 scale=1|ext=640 handle=True visible=True|icon=16 app=16|hidden=True", output);
        }

        [Fact]
        public void APaletteSetShowsItsPalettesAndTheHostRaisesItsEvents()
        {
            string output = Run(@"
public static class Commands
{
    [CommandMethod(""PAL"")]
    public static void Pal()
    {
        PaletteSet set = new PaletteSet(""Tools"");
        set.StateChanged += (s, e) => Out.W(""state "" + e.NewState);
        set.PaletteActivated += (s, e) => Out.W(""activated "" + (e.Activated == null ? ""-"" : e.Activated.Name) + "" from "" + (e.Deactivated == null ? ""-"" : e.Deactivated.Name));
        set.PaletteSetMoved += (s, e) => Out.W(""moved "" + e.X + "","" + e.y);
        set.SizeChanged += (s, e) => Out.W(""size "" + e.Width + ""x"" + e.Height);
        set.PaletteSetTitleBarLocationChange += (s, e) => Out.W(""title bar "" + ((PaletteSet)s).TitleBarLocation);
        set.PaletteSetShowDockBar += (s, e) => Out.W(""dock bar "" + e.ShowDockBar);
        EvnoTec.ZaldeLix.Internal.Reactors.ApplicationEventManager.Instance().ApplicationDockLayoutChanged += (s, e) => Out.W(""layout"");
        set.PaletteAddContextMenu += (s, e) =>
        {
            Out.W(""menu tab "" + e.RightClickTab + "" hit "" + e.HitFlag);
            MenuItem mine = new MenuItem(""Mine"");
            mine.Click += (m, a) => Out.W(""mine"");
            e.MenuItems.Add(mine);
        };
        set.Add(""A"", new System.Windows.Forms.Label());
        set.Add(""B"", new System.Windows.Forms.TextBox());
        set.Style = PaletteSetStyles.ShowCloseButton | PaletteSetStyles.ShowAutoHideButton;
        set.Opacity = 80;
        set.DockEnabled = DockSides.Left | DockSides.Right;
        set.Visible = true;
        set.Location = new Point(200, 150);
        set.Size = new Size(320, 240);
        set.Activate(1);
        set.TitleBarLocation = PaletteSetTitleBarLocation.Right;
        Out.W(""count="" + set.Count + "" style="" + set.Style + "" opacity="" + set.Opacity + "" visible="" + set.Visible + "" size="" + set.Size.Width);
        foreach (Palette p in set)
            Out.W(""each "" + p.Name);
        Palette[] copy = new Palette[3];
        set.CopyTo(copy, 1);
        Out.W(""copy "" + (copy[0] == null) + "" "" + copy[2].Name);
        set.Dock = DockSides.Left;
        Out.W(""dock="" + set.Dock);
        try { set.Dock = DockSides.Top; } catch (EvnoTec.ZaldeLix.Runtime.Exception) { Out.W(""top refused""); }
        try { set.Opacity = -1; } catch (ArgumentOutOfRangeException) { Out.W(""opacity refused""); }
        PaletteSetDockSite site = new PaletteSetDockSite();
        site.Initialize(DockSides.Top);
        Out.W(""site "" + site.Dock(set) + "" "" + set.Dock);
        site.Uninitialize();
        set.Dock = DockSides.None;
        set.Remove(0);
        Out.W(""left "" + set.Count + "" "" + set[0].Name);
        set.Visible = false;
    }
}", "PAL\nRIGHTCLICKTAB Tools 1\n2\n");

            // The first Add activates A, with nothing deactivated before it.
            Assert.Contains("|activated A from -", output);
            Assert.Contains("|state Show", output);
            Assert.Contains("|moved 200,150", output);
            Assert.Contains("|size 320x240", output);
            // Activate(1) moves from A to B.
            Assert.Contains("|activated B from A", output);
            Assert.Contains("|title bar Right", output);
            // Style prints both flags joined by a comma. CopyTo at index 1 leaves slot 0 null and
            // puts B in slot 2.
            Assert.Contains("|count=2 style=ShowAutoHideButton, ShowCloseButton opacity=80 visible=True size=320|each A|each B|copy True B|", output);
            // Docking left shows the dock bar and raises the layout event. Top is outside
            // DockEnabled and is refused, and a negative opacity is out of range.
            Assert.Contains("|dock bar True|layout|dock=Left|top refused|opacity refused|", output);
            // The dock site set up for Top docks the set there, outside DockEnabled.
            Assert.Contains("|site True Top|", output);
            // Undocking hides the dock bar again. Removing index 0 leaves B alone in the set.
            Assert.Contains("|dock bar False|layout|left 1 B", output);
            Assert.Contains("|state Hide", output);
            // The typed RIGHTCLICKTAB line and the answer 2 open the tab menu and choose the
            // second entry. The handler sees tab 0 and hit flag 1, and its Mine item follows the
            // built-in Close. Carriage returns are stripped, so the menu text compares the same on
            // either line ending.
            Assert.Contains("|menu tab 0 hit 1Palette menu:\n  1. Close\n  2. Mine\n", output.Replace("\r", ""));
            Assert.Contains("|mine", output);
        }

        [Fact]
        public void APaletteSetWithAGuidLoadsWhatItSavedInAnEarlierSession()
        {
            // A new Guid is built into the source text once, so both runs below share it and
            // nothing was saved under it before the first.
            string source = @"
public static class Commands
{
    [CommandMethod(""PAL"")]
    public static void Pal()
    {
        PaletteSet set = new PaletteSet(""Kept"", new Guid(""" + System.Guid.NewGuid() + @"""));
        set.Load += (s, e) => Out.W(""load "" + e.ConfigurationSection.ReadProperty(""Mine"", ""nothing""));
        set.Save += (s, e) => e.ConfigurationSection.WriteProperty(""Mine"", ""kept "" + ((PaletteSet)s).Location.X);
        set.PaletteSetDestroy += (s, e) => Out.W(""destroyed"");
        set.Add(""A"", new System.Windows.Forms.Label());
        set.Visible = true;
        set.Location = new Point(123, 45);
    }
}";
            // Two separate host runs. The first finds nothing saved and ends with the set
            // destroyed. The second loads what the first saved, "kept 123" from Location.X.
            string first = Run(source, "PAL\n");
            string second = Run(source, "PAL\n");

            Assert.Contains("|load nothing", first);
            Assert.Contains("|destroyed", first);
            Assert.Contains("|load kept 123", second);
        }

        [Fact]
        public void EachOpenDocumentHasAWindowThatActivatesClosesAndReportsItsState()
        {
            string drawing = HostRun.Drawing("second.dwg");
            string output = Run(@"
public static class Commands
{
    private static EvnoTec.ZaldeLix.ApplicationServices.MultiDocWindowCollection Windows { get { return Application.DocumentWindowCollection; } }

    private static void List()
    {
        foreach (DocumentWindow w in Windows)
            Out.W(w.Title + "" doc="" + System.IO.Path.GetFileName(((DrawingDocumentWindow)w).Document.Name) + "" floating="" + w.IsFloating + "" close="" + w.CanClose + "" update="" + w.CanUpdate);
    }

    [CommandMethod(""DW"")]
    public static void Dw()
    {
        Windows.DocumentWindowActivated += (s, e) => Out.W(""activated "" + e.DocumentWindow.Title);
        Windows.DocumentWindowFloated += (s, e) => Out.W(""floated "" + e.DocumentWindow.Title);
        Windows.DocumentWindowDocked += (s, e) => Out.W(""docked "" + e.DocumentWindow.Title);
        Windows.MdiActiveDocumentWindow.DocumentWindowUpdated += (s, e) => Out.W(""updated "" + ((DocumentWindow)s).Title);
        Out.W(""count="" + Windows.Count + "" same="" + (Windows.FindDocumentWindowByHandle(Windows.MdiActiveDocumentWindow.Handle) == Windows.MdiActiveDocumentWindow) + "" ext="" + (EvnoTec.ZaldeLix.ApplicationServices.DocumentExtension.GetDocumentWindow(Application.DocumentManager.MdiActiveDocument) == Windows.MdiActiveDocumentWindow));
        List();
        Application.DocumentManager.Open(@""" + drawing + @""", false);
    }

    [CommandMethod(""BACK"")]
    public static void Back()
    {
        List();
        foreach (DocumentWindow w in Windows)
            if (w.Title == ""Drawing1.dwg"") w.Activate();
        Out.W(""active "" + System.IO.Path.GetFileName(Application.DocumentManager.MdiActiveDocument.Name));
    }

    [CommandMethod(""SHUT"")]
    public static void Shut()
    {
        foreach (DocumentWindow w in Windows)
            if (w.Title == ""second.dwg"") w.Close();
        Out.W(""count="" + Windows.Count + "" docs="" + Application.DocumentManager.Count);
    }
}", "DW\nBACK\nFLOATWINDOW\nDOCKWINDOW\nSHUT\n");

            // At first only Drawing1.dwg is open, and its window reports that it cannot close. The
            // handle lookup and the extension method both return the active window.
            Assert.Contains("|count=1 same=True ext=True|Drawing1.dwg doc=Drawing1.dwg floating=False close=False update=True", output);
            Assert.Contains("|activated second.dwg", output);
            // Opening second.dwg raises the update handler, which was attached to Drawing1's
            // window.
            Assert.Contains("|updated Drawing1.dwg", output);
            // With two documents open, Drawing1's window can now close while second.dwg's cannot.
            Assert.Contains("|Drawing1.dwg doc=Drawing1.dwg floating=False close=True update=True|second.dwg doc=second.dwg floating=False close=False update=True", output);
            // Activating Drawing1's window makes its document the active one.
            Assert.Contains("|activated Drawing1.dwg|active Drawing1.dwg", output);
            // Going by the expected output, FLOATWINDOW and DOCKWINDOW act on the active window,
            // Drawing1.dwg.
            Assert.Contains("|floated Drawing1.dwg", output);
            Assert.Contains("|docked Drawing1.dwg", output);
            // Closing second.dwg's window also closes its document, leaving one of each.
            Assert.Contains("|count=1 docs=1", output);
        }

        [Fact]
        public void PanesAndTrayItemsJoinTheStatusBarHearClicksAndAreDeletedWhenRemoved()
        {
            string output = Run(@"
public static class Commands
{
    private static Pane s_pane;

    [CommandMethod(""PANES"")]
    public static void Panes()
    {
        StatusBar bar = Application.StatusBar;
        s_pane = new Pane();
        s_pane.Text = ""Ready"";
        s_pane.ToolTipText = ""state"";
        s_pane.MinimumWidth = 80;
        s_pane.MouseDown += (s, e) => Out.W(""down "" + ((Pane)s).Text + "" "" + e.Button + "" double="" + e.DoubleClick);
        s_pane.Deleted += (s, e) => Out.W(""deleted"");
        Pane second = new Pane();
        second.Text = ""Second"";
        bar.Panes.Add(s_pane);
        bar.Panes.Insert(0, second);
        TrayItem tray = new TrayItem();
        tray.ToolTipText = ""tray"";
        tray.MouseDown += (s, e) => Out.W(""tray "" + e.Button);
        bar.TrayItems.Add(tray);
        foreach (Pane p in bar.Panes)
            Out.W(p.Text + "" at "" + bar.Panes.IndexOf(p));
        lock (bar.Panes.SyncRoot) lock (bar.TrayItems.SyncRoot)
        Out.W(""count="" + bar.Panes.Count + "" trays="" + bar.TrayItems.Count + "" same="" + (bar.Panes[1] == s_pane) + "" tip="" + bar.Panes[1].ToolTipText + "" min="" + s_pane.MinimumWidth);
    }

    [CommandMethod(""UNPANE"")]
    public static void Unpane()
    {
        StatusBar bar = Application.StatusBar;
        bar.Panes.Remove(s_pane);
        Out.W(""left="" + bar.Panes.Count + "" disposed="" + s_pane.IsDisposed + "" contains="" + bar.Panes.Contains(s_pane));
    }
}", "PANES\nCLICKSTATUS P2 RIGHT\nCLICKSTATUS T1 DOUBLE\nUNPANE\n");

            // Insert(0) puts Second ahead of Ready, so s_pane sits at index 1.
            Assert.Contains("|Second at 0|Ready at 1|count=2 trays=1 same=True tip=state min=80", output);
            // CLICKSTATUS P2 RIGHT right-clicks the second pane, Ready. T1 DOUBLE is reported to
            // the tray item as the left button.
            Assert.Contains("|down Ready Right double=False", output);
            Assert.Contains("|tray Left", output);
            // Removing s_pane raises Deleted and disposes it, leaving one pane.
            Assert.Contains("|deleted|left=1 disposed=True contains=False", output);
        }

        [Fact]
        public void ATrayBubbleWindowTellsWhyItClosed()
        {
            // Opening this drawing deactivates the current document, which closes the last bubble
            // shown.
            string drawing = HostRun.Drawing("other.dwg");
            string output = Run(@"
public static class Commands
{
    private static TrayItem s_tray;

    private static void Show(TrayItem tray, string title)
    {
        TrayItemBubbleWindow bubble = new TrayItemBubbleWindow();
        bubble.Title = title;
        bubble.Text = ""text"";
        bubble.HyperText = ""more"";
        bubble.HyperLink = ""http://example.invalid/"";
        bubble.IconType = IconType.Warning;
        bubble.Closed += (s, e) => Out.W(((TrayItemBubbleWindow)s).Title + "" "" + ((TrayItemBubbleWindow)s).IconType + "" "" + e.CloseReason);
        tray.ShowBubbleWindow(bubble);
    }

    [CommandMethod(""NOTRAY"")]
    public static void NoTray() { Show(new TrayItem(), ""loose""); }

    [CommandMethod(""SHOWB"")]
    public static void ShowB()
    {
        if (s_tray == null) { s_tray = new TrayItem(); Application.StatusBar.TrayItems.Add(s_tray); }
        Show(s_tray, ""shown"");
    }

    [CommandMethod(""OTHERDOC"")]
    public static void OtherDoc() { Application.DocumentManager.Open(@""" + drawing + @""", false); }
}", "NOTRAY\nSHOWB\nBUBBLE\nLink\nSHOWB\nBUBBLE\nClose\nSHOWB\nOTHERDOC\n");

            // A tray item never added to the status bar cannot show its bubble, so Closed fires
            // with FailedToCreate.
            Assert.Contains("|loose Warning FailedToCreate", output);
            // A typed BUBBLE followed by Link or Close answers the bubble SHOWB has just shown.
            Assert.Contains("|shown Warning HyperlinkClicked", output);
            Assert.Contains("|shown Warning ClosedByUser", output);
            Assert.Contains("|shown Warning DocumentDeactivated", output);
        }

        [Fact]
        public void AContextMenuExtensionAddedToTheDefaultMenuShowsOnARightClickAndItsChosenItemIsClicked()
        {
            string output = Run(@"
public class App : IExtensionApplication
{
    private static ContextMenuExtension s_extension;

    public void Initialize()
    {
        s_extension = new ContextMenuExtension();
        s_extension.Title = ""Plug"";
        MenuItem alpha = new MenuItem(""Alpha"");
        alpha.Click += (s, e) => Out.W(""alpha"");
        MenuItem more = new MenuItem(""More"");
        MenuItem beta = new MenuItem(""Beta"");
        beta.Click += (s, e) => Out.W(""beta"");
        more.MenuItems.Add(beta);
        MenuItem off = new MenuItem(""Off"");
        off.Enabled = false;
        s_extension.MenuItems.Add(alpha);
        s_extension.MenuItems.Add(more);
        s_extension.MenuItems.Add(off);
        s_extension.Popup += (s, e) => Out.W(""popup"");
        lock (((System.Collections.ICollection)s_extension.MenuItems).SyncRoot)
        Application.AddDefaultContextMenuExtension(s_extension);
    }

    public void Terminate() { }

    [CommandMethod(""UNMENU"")]
    public static void Unmenu()
    {
        try { s_extension.Dispose(); } catch (InvalidOperationException e) { Out.W(e.Message); }
        Application.RemoveDefaultContextMenuExtension(s_extension);
        s_extension.Dispose();
        try { Application.RemoveDefaultContextMenuExtension(s_extension); } catch (EvnoTec.ZaldeLix.Runtime.Exception) { Out.W(""not registered""); }
    }
}", "RIGHTCLICK\n2\nRIGHTCLICK\n3\n1\nUNMENU\nRIGHTCLICK\n");

            Assert.Contains("|popup", output);
            // The extension shows as a submenu titled Plug. Leaf items are numbered in order
            // through nested menus, More takes no number, and a disabled item keeps its number.
            Assert.Contains("  Plug >\n    1. Alpha\n    More >\n      2. Beta\n    3. Off [disabled]\n", output.Replace("\r", ""));
            // Typed trace: RIGHTCLICK then 2 picks Beta. RIGHTCLICK then 3 picks the disabled Off
            // and gets "No such item.", and 1 then picks Alpha.
            Assert.Contains("|beta", output);
            Assert.Contains("No such item.", output);
            Assert.Contains("|alpha", output);
            // Disposing while still registered throws with this message. After removal Dispose
            // goes through, and a second removal throws.
            Assert.Contains("|Menu extension was not unregistered|not registered", output);
            // After UNMENU the default menu has no items, and the run ends at the command prompt.
            Assert.EndsWith("Shortcut menu:\n  (no items)\n\nCommand: \n", output.Replace("\r", ""));
        }
    }
}
