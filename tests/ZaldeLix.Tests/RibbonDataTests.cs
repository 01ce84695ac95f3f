/*
 * Drives the host's ribbon data layer from plug-in commands. Each test joins a small command class
 * to a shared prelude and loads it with NETLOAD. It then types commands into the host and checks
 * what those commands print. The prelude's writer puts a bar before every plug-in message, so
 * assertions can find them among the host's own echo.
 */
using Xunit;

namespace ZaldeLix.Tests
{
    /// <summary>
    /// The ribbon's data layer (Windows.Data) as the host's ribbon binds to it, driven from a
    /// plug-in's commands.
    /// </summary>
    public class RibbonDataTests
    {
        /// <summary>
        /// Prepended to every plug-in source. Out.W writes through the editor captured once, when
        /// Out's static field is initialized, so later messages still go to that editor after
        /// another document becomes active. Out.N gives a document's file name, or a dash for null;
        /// the event test relies on that dash when no document was active before.
        /// </summary>
        private const string Usings = @"
using System;
using System.Linq;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows.Data;
using Application = EvnoTec.ZaldeLix.ApplicationServices.Application;
using InplaceTextEditor = EvnoTec.ZaldeLix.ApplicationServices.InplaceTextEditor;
public static class Out
{
    private static EvnoTec.ZaldeLix.EditorInput.Editor s_editor = Application.DocumentManager.MdiActiveDocument.Editor;
    public static void W(object text) { s_editor.WriteMessage(""|"" + text); }
    public static string N(Document d) { return d == null ? ""-"" : System.IO.Path.GetFileName(d.Name); }
}
";

        /// <summary>
        /// Types NETLOAD with what HostRun.Plugin builds from the prelude plus the test's source,
        /// naming System.Drawing.dll alongside. The test's own lines follow, and the given drawings
        /// are passed to the run.
        /// </summary>
        private static string Run(string source, string typed, params string[] drawings)
        {
            return HostRun.Run("NETLOAD " + HostRun.Plugin(Usings + source, "System.Drawing.dll") + "\n" + typed, drawings);
        }

        [Fact]
        public void TheBindingsReadAndSetTheHostsVariablesAndHearTheirChanges()
        {
            // BIND reads OSMODE through the binding and changes it both through the binding and
            // through the host. It then sets the DoNothing marker and looks up an unknown name.
            // Last, it runs ECHOIT through the bound command collection with a parameter.
            string output = Run(@"
public static class Commands
{
    [CommandMethod(""BIND"")]
    public static void Bind()
    {
        DataBindings b = Application.UIBindings;
        SystemVariable osmode = b.SystemVariables[""OSMODE""];
        osmode.PropertyChanged += (s, e) => Out.W(""changed "" + e.PropertyName + "" "" + osmode.Value);
        Out.W(""osmode "" + osmode.Value + "" "" + osmode.ValueType.Name + "" enabled "" + osmode.IsEnabled);
        osmode.Value = (short)7;
        Application.SetSystemVariable(""OSMODE"", (short)9);
        osmode.Value = DataBindings.DoNothing;
        SystemVariable none = b.SystemVariables[""NOSUCHVAR""];
        Out.W(""unknown "" + (none.Value == null) + "" enabled "" + none.IsEnabled + "" host "" + Application.GetSystemVariable(""OSMODE""));
        Out.W(""same "" + (b == RibbonUpdataEngine.UIBindings) + (b.Collections == b.Collections) + (b.BindingInfo == b.BindingInfo) + (b.SystemVariables[""osmode""] == osmode));
        Out.W(""color "" + b.GetLocalColorName(EvnoTec.ZaldeLix.Colors.Color.FromColorIndex(EvnoTec.ZaldeLix.Colors.ColorMethod.ByAci, 1)) + "" "" + (b.GetLocalColorName(null) == null));
        Out.W(""recent "" + (b.RecentDocuments == RecentDocumentCollection.Instance));
        b.Commands[""ECHOIT""].Execute(""now"");
    }

    [CommandMethod(""ECHOIT"")]
    public static void EchoIt()
    {
        Out.W(""echo "" + Application.DocumentManager.MdiActiveDocument.Editor.GetString(""Word: "").StringResult);
    }
}", "BIND\n");

            // Both the binding's set (7) and the host's set (9) raise Value change events.
            // DoNothing raises none and leaves the host at 9. An unknown variable gives a null
            // value and is disabled.
            Assert.Contains("|osmode 4133 Int16 enabled True|changed Value 7|changed Value 9|unknown True enabled False host 9", output);
            // The equality checks expect the same binding objects on every access. The lowercase
            // osmode lookup must return the same SystemVariable. Colour index 1 is named red, and
            // a null colour gives null.
            Assert.Contains("|same TrueTrueTrueTrue|color red True|recent True", output);
            // The parameter passed to Execute answers ECHOIT's GetString prompt, so no typed line
            // is needed for it.
            Assert.Contains("|echo now", output);
        }

        [Fact]
        public void TheCombosFollowTheActiveDocumentAndKeepEachDocumentsCurrentItem()
        {
            // The second drawing's current layer is Doors, and it has Walls besides layer 0.
            string second = HostRun.Drawing("second.dwg", "<drawing clayer=\"Doors\"><layer name=\"Doors\"/><layer name=\"Walls\"/></drawing>");
            // The typed order matters. OPEN makes second.dwg active, and COMBO and PICK act on it.
            // The first SWITCH moves to first.dwg and the second moves back, so each document must
            // keep its own current item.
            string output = Run(@"
public static class Commands
{
    static void List(string what)
    {
        DataItemCollection layers = Application.UIBindings.Collections.Layers;
        Out.W(what + "" "" + string.Join("","", layers.Select(i => i.Name)) + "" current "" + ((NewDataItem)layers.CurrentItem).Name);
    }

    [CommandMethod(""COMBO"")]
    public static void Combo()
    {
        List(""first"");
        Out.W(""linetypes "" + Application.UIBindings.Collections.Linetypes.Count + "" styles "" + ((NewDataItem)Application.UIBindings.Collections[""TextStyles""].CurrentItem).Name + "" unknown "" + Application.UIBindings.Collections[""layers""].Count);
    }

    [CommandMethod(""PICK"")]
    public static void Pick()
    {
        DataItemCollections c = Application.UIBindings.Collections;
        Application.UIBindings.SystemVariables[""CELWEIGHT""].PropertyChanged += (s, e) => Out.W(""celweight "" + Application.GetSystemVariable(""CELWEIGHT""));
        c.Layers.CurrentItem = c.Layers[""Walls""];
        c.LineWeights.CurrentItem = c.LineWeights[""0.25 mm""];
        List(""picked"");
        Out.W(""clayer "" + Application.GetSystemVariable(""CLAYER""));
    }

    [CommandMethod(""SWITCH"")]
    public static void Switch()
    {
        DocumentCollection docs = Application.DocumentManager;
        foreach (Document d in docs)
            if (d != docs.MdiActiveDocument) { docs.MdiActiveDocument = d; break; }
        List(""switched"");
    }
}", "OPEN " + second + "\nCOMBO\nPICK\nSWITCH\nSWITCH\n", HostRun.Drawing("first.dwg"));

            // The layer list follows the active document. Collections["layers"] in lowercase gives
            // a count of 0, unlike the system-variable lookup, which ignores case.
            Assert.Contains("|first Doors,Walls,0 current Doors|linetypes 3 styles Standard unknown 0", output);
            // Picking the 0.25 mm lineweight sets CELWEIGHT to 25 and raises its change event
            // before the list prints, and picking Walls sets CLAYER. After switching away and
            // back, second.dwg's combo still shows Walls as current.
            Assert.Contains("|celweight 25|picked Doors,Walls,0 current Walls|clayer Walls\nCommand: SWITCH\n|switched 0 current 0\nCommand: SWITCH\n|switched Doors,Walls,0 current Walls", output);
        }

        [Fact]
        public void TheRibbonSelectionFollowsTheImpliedSelectionAndFiltersLockedLayers()
        {
            // A0 and A1 are lines, with A1 on the locked layer Fixed, and A2 is a circle. Id in
            // the plug-in turns these hexadecimal handles into object ids.
            string drawing = HostRun.Drawing("sel.dwg", "<drawing><layer name=\"Fixed\" locked=\"true\"/><line start=\"0,0\" end=\"1,0\" handle=\"A0\"/><line start=\"0,1\" end=\"1,1\" layer=\"Fixed\" handle=\"A1\"/><circle center=\"5,5\" radius=\"1\" handle=\"A2\"/></drawing>");
            string output = Run(@"
public static class Commands
{
    static ObjectId Id(Database db, long h) { return db.GetObjectId(false, new Handle(h), 0); }

    [CommandMethod(""SEL"")]
    public static void Sel()
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        Database db = doc.Database;
        Selection sel = Application.UIBindings.Collections.Selection;
        sel.CollectionChanged += (s, e) => Out.W(""selection "" + sel.Count + "" lines "" + sel.ContainsOnly(""Line"") + "" only "" + sel.OnlyId.Handle);
        doc.Editor.SetImpliedSelection(new[] { Id(db, 0xA0), Id(db, 0xA1) });
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            ObjectId[] editable = sel.GetObjectIds(tr, Selection.NonEditableType.Frozen, false);
            Out.W(""editable "" + string.Join("","", editable.Select(i => i.Handle.ToString())) + "" has "" + sel.HasSelection);
            tr.Commit();
        }
        doc.Editor.SetImpliedSelection(new[] { Id(db, 0xA0), Id(db, 0xA2) });
        Out.W(""mixed "" + sel.ContainsOnly(""Line"") + "" sub "" + sel.HasSubSelection());
        Table table = new Table();
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            BlockTableRecord ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
            ms.AppendEntity(table);
            tr.AddNewlyCreatedDBObject(table, true);
            table.HasSubSelection = true;
            tr.Commit();
        }
        doc.Editor.SetImpliedSelection(new[] { table.ObjectId });
        Out.W(""sub "" + sel.HasSubSelection());
        doc.Editor.SetImpliedSelection(new ObjectId[0]);
        Out.W(""none "" + sel.HasSelection + "" "" + sel.GetObjectIds(null, Selection.NonEditableType.All, false).Length);
    }
}", "SEL\n", drawing);

            // The first implied selection reports 2 objects and then 1, with only A0 left, so the
            // line on the locked layer is dropped. OnlyId has handle 0 while more than one object
            // is selected. GetObjectIds with the Frozen filter then returns A0.
            Assert.Contains("|selection 2 lines True only 0|selection 1 lines True only A0|editable A0 has True", output);
            // A line with a circle is not all lines, and neither has sub-selection.
            Assert.Contains("|selection 2 lines False only 0|mixed False sub False", output);
            // The table alone is one object that is not a line; its handle varies, so the
            // assertion stops before it.
            Assert.Contains("|selection 1 lines False only", output);
            // The table marked HasSubSelection makes HasSubSelection() true. An empty selection
            // reports 0 objects and HasSelection false, and GetObjectIds with a null transaction
            // returns an empty array.
            Assert.Contains("|sub True|selection 0 lines False only 0|none False 0", output);
        }

        [Fact]
        public void TheUpdateEngineRelaysTheHostsDocumentCommandSelectionAndVariableEvents()
        {
            string second = HostRun.Drawing("second.dwg");
            // WATCH subscribes once, and every later command reports through those handlers. The
            // RibbonControlEvent handler throws, and the output still shows the later commands.
            // ASK waits at a prompt for the typed ^C. The second path goes into a regular C#
            // string literal in the plug-in source, so its backslashes are doubled first.
            string output = Run(@"
public static class Commands
{
    [CommandMethod(""WATCH"")]
    public static void Watch()
    {
        RibbonUpdataEngine engine = RibbonUpdataEngine.Instance();
        engine.CommandWillStartEvent += (s, e) => Out.W(""start "" + e.GlobalCommandName + "" refresh later "" + RibbonUpdataEngine.NoNeedRefreshSelection);
        engine.CommandEndedEvent += (s, e) => Out.W(""ended "" + e.GlobalCommandName + "" refresh later "" + RibbonUpdataEngine.NoNeedRefreshSelection);
        engine.CommandCancelledEvent += (s, e) => Out.W(""cancelled "" + e.GlobalCommandName);
        engine.NetCommandStartEvent += (s, e) => Out.W(""net "" + e.GlobalCommandName);
        engine.SelectionChangedEvent += (s, e) => Out.W(""selection "" + RibbonUpdataEngine.HasUpdateFlag(UpdateFlags.kSelectionChanged));
        engine.DocumentPreActivatedEvent += (s, e) => Out.W(""pre "" + Out.N(e.Document) + "" old "" + Out.N(RibbonUpdataEngine.OldDoc()) + "" cur "" + Out.N(RibbonUpdataEngine.CurDoc()));
        engine.DocumentActivatedEvent += (s, e) => Out.W(""activated "" + Out.N(e.Document));
        engine.DocumentDestroyEvent += (s, e) => Out.W(""destroy "" + Out.N(e.Document));
        engine.RibbonControlEvent += (s, e) => { throw new InvalidOperationException(""add-in fault in "" + e.ControlId); };
        engine.IdleEvent += (s, e) => Out.W(""idle "" + RibbonUpdataEngine.HasUpdateFlag(UpdateFlags.kSysVarChanged));
        Out.W(""same "" + (engine == RibbonUpdataEngine.Instance()) + "" cur "" + Out.N(RibbonUpdataEngine.CurDoc()));
    }

    [CommandMethod(""WORK"")]
    public static void Work()
    {
        Application.SetSystemVariable(""OSMODE"", (short)1);
        Out.W(""sysvar "" + RibbonUpdataEngine.HasUpdateFlag(UpdateFlags.kSysVarChanged));
        Document doc = Application.DocumentManager.MdiActiveDocument;
        doc.Editor.SetImpliedSelection(new ObjectId[0]);
        RibbonUpdataEngine.Instance().FireRibbonControlEvent(null, new RibbonControlEventArgs(""LayerCombo""));
        RibbonUpdataEngine.Instance().ExecuteCommand(""OPEN " + second.Replace("\\", "\\\\") + @""", true);
    }

    [CommandMethod(""ASK"")]
    public static void Ask()
    {
        Application.DocumentManager.MdiActiveDocument.Editor.GetString(""Word: "");
    }
}", "WATCH\nWORK\nCLOSE\nASK\n^C\n");

            // While WORK runs, NoNeedRefreshSelection is true and NetCommandStart is raised for
            // the managed command. Setting OSMODE sets kSysVarChanged at once.
            Assert.Contains("|start WORK refresh later True|net WORK|sysvar True", output);
            // The handler's exception is printed as unhandled, and the run goes on.
            Assert.Contains("Unhandled exception: System.InvalidOperationException: add-in fault in LayerCombo", output);
            // The selection change is relayed with its flag set. By the time WORK ends,
            // NoNeedRefreshSelection is false again.
            Assert.Contains("|selection True|ended WORK refresh later False", output);
            Assert.Contains("|idle True", output);
            // The OPEN queued by ExecuteCommand runs after WORK. During pre-activation, OldDoc is
            // the drawing open at start and CurDoc is already second.dwg.
            Assert.Contains("|pre second.dwg old Drawing1.dwg cur second.dwg|activated second.dwg", output);
            // Closing second.dwg destroys it and reactivates Drawing1.dwg, with OldDoc null,
            // printed as a dash.
            Assert.Contains("|destroy second.dwg|pre Drawing1.dwg old - cur Drawing1.dwg|activated Drawing1.dwg", output);
            // ^C at ASK's prompt raises a selection change and then CommandCancelled for ASK.
            Assert.Contains("|selection True|cancelled ASK", output);
        }

        [Fact]
        public void TheContextualTabsShowAndSetTheSelectedUnderlaysPointCloudsAndVisibilityStates()
        {
            // DOOR starts with no visibility states; the typed BVSTATE lines add Open and then
            // Closed inside the block editor.
            string drawing = HostRun.Drawing("tabs.dwg", "<drawing><blockdef name=\"DOOR\"><line start=\"0,0\" end=\"0,1\"/></blockdef></drawing>");
            // UNDERLAY ends by selecting a new point cloud, which CLOUD reads as its pick set. VIS
            // runs in the block editor before and after the states are added, after BCLOSE, and
            // again after BEDIT. FADE comes last.
            string output = Run(@"
public static class Commands
{
    static ObjectId Add(Entity e)
    {
        Database db = HostApplicationServices.WorkingDatabase;
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            ((BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite)).AppendEntity(e);
            tr.AddNewlyCreatedDBObject(e, true);
            tr.Commit();
        }
        return e.ObjectId;
    }

    static UnderlayReference U(ObjectId id) { DBObject o = id.Open(OpenMode.ForRead, false, false); o.Close(); return (UnderlayReference)o; }

    static ObjectId s_a, s_b;

    [CommandMethod(""UNDERLAY"")]
    public static void Underlay()
    {
        s_a = Add(new DwfReference());
        s_b = Add(new DwfReference());
        Application.DocumentManager.MdiActiveDocument.Editor.SetImpliedSelection(new[] { s_a, s_b });
        UnderlayPropertyInfo tab = Application.UIBindings.BindingInfo.CurrentUnderlay;
        Out.W(""underlay "" + UnderlayPropertyInfo.CurrentUnderType + "" contrast "" + tab.Contrast + "" fade "" + tab.Fade + "" on "" + tab.On + "" clip "" + tab.ClipEnabled + "" osnap "" + tab.Osnap);
        tab.Contrast = ""70"";
        tab.Contrast = ""high"";
        tab.On = ""False"";
        Out.W(""set "" + U(s_a).Contrast + "" "" + U(s_b).Contrast + "" "" + U(s_b).IsOn + "" "" + tab.Contrast);
        Application.DocumentManager.MdiActiveDocument.Editor.SetImpliedSelection(new[] { Add(new PointCloudEx()) });
    }

    [CommandMethod(""CLOUD"", CommandFlags.UsePickSet)]
    public static void Cloud()
    {
        PointCloudExPropertyInfo tab = Application.UIBindings.BindingInfo.CurrentPointCloudEx;
        Out.W(""underlay now "" + UnderlayPropertyInfo.CurrentUnderType + "" cloud lod "" + tab.Lod + "" size "" + tab.PointSize + "" crop "" + tab.CropEnabled + "" single "" + tab.IsSinglePointCloud);
        tab.Perspective = true;
        tab.Boundary.Execute(new { CommandParameter = ""0"" });
        Out.W(""perspective crop "" + tab.CropEnabled + "" boundary "" + Application.GetSystemVariable(""POINTCLOUDBOUNDARY"") + "" crop states "" + tab.CropStateList.Count);
    }

    // An underlay changed once the command has ended reaches its tab through the database.
    [CommandMethod(""FADE"")]
    public static void Fade()
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        ObjectId id = Add(new DwfReference());
        doc.Editor.SetImpliedSelection(new[] { id });
        CommandEventHandler ended = null;
        ended = (s, e) =>
        {
            doc.CommandEnded -= ended;
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                ((UnderlayReference)tr.GetObject(id, OpenMode.ForWrite)).Fade = 60;
                tr.Commit();
            }
            Out.W(""faded "" + Application.UIBindings.BindingInfo.CurrentUnderlay.Fade);
        };
        doc.CommandEnded += ended;
    }

    [CommandMethod(""VIS"")]
    public static void Vis()
    {
        BlockEditorPropertyInfo tab = Application.UIBindings.BindingInfo.CurrentBlockEditor;
        Out.W(""states "" + string.Join("","", tab.VisibilityStateList.Select(i => i.Name)) + "" current "" + tab.VisibilityState.Name);
        tab.VisibilityState = tab.VisibilityStateList[0];
    }
}", "UNDERLAY\nCLOUD\nBEDIT DOOR\nVIS\nBVSTATE Open\nBVSTATE Closed\nVIS\nBCLOSE\nVIS\nBEDIT DOOR\nVIS\nFADE\n", drawing);

            // Two new DWF underlays report the tab's values. "70" is applied to both, "high" is
            // not a number and leaves 70, and "False" turns IsOn off.
            Assert.Contains("|underlay Dwf contrast 20 fade 25 on True clip False osnap True|set 70 70 False 70", output);
            // With a point cloud selected, the underlay type reads None. After Perspective is set,
            // CropEnabled reads false. Boundary with parameter "0" is expected to leave
            // POINTCLOUDBOUNDARY at 2.
            Assert.Contains("|underlay now None cloud lod 10 size 2 crop True single True|perspective crop False boundary 2 crop states 1", output);
            // Split yields one more piece than there are matches, so this counts exactly two. One
            // is in the editor before BVSTATE, and one is after BCLOSE.
            Assert.Equal(2, output.Split(new[] { "|states No visibility states current No visibility states" }, System.StringSplitOptions.None).Length - 1);
            Assert.Contains("|states Open,Closed current Closed", output);
            // VIS set the first entry, Open, and that choice outlived BCLOSE and the next BEDIT.
            Assert.Contains("|states Open,Closed current Open", output);
            // The fade set by the CommandEnded handler, after FADE has returned, still reaches the
            // underlay tab.
            Assert.Contains("|faded 60", output);
        }

        [Fact]
        public void TheTextEditorsRibbonCommandsActOnTheOpenInplaceEditor()
        {
            // The first UpperCaseCommand runs before any in-place editor is open. The apostrophe
            // runs RIB and RIB2 inside the open editor, where the following lines answer their
            // prompts. A blank line closes each editor.
            string output = Run(@"
public static class Commands
{
    [CommandMethod(""EDIT"")]
    public static void Edit()
    {
        new UpperCaseCommand().Execute(null);
        MText text = new MText();
        text.Contents = Application.DocumentManager.MdiActiveDocument.Editor.GetString(""Text: "").StringResult;
        InplaceTextEditorSettings settings = new InplaceTextEditorSettings();
        settings.Flags = InplaceTextEditorSettings.EditFlags.SelectAll;
        InplaceTextEditor.Invoke(text, settings);
        Out.W(""contents "" + text.Contents);
    }

    [CommandMethod(""RIB"")]
    public static void Rib()
    {
        new UpperCaseCommand().Execute(null);
        new UndoCommand().Execute(null);
        new RedoCommand().Execute(null);
        new FindReplaceCommand().Execute(null);
        new DefinedSymbolsCommand().Execute(new { CommandParameter = ""0"" });
        new DefinedSymbolsCommand().Execute(new { CommandParameter = ""none"" });
        new ParagraphDialogCommand().Execute(null);
    }

    [CommandMethod(""RIB2"")]
    public static void Rib2()
    {
        new UppercaseCommand().Execute(null);
        new FindReplaceCommand().Execute(null);
        new UndoCommand().Execute(null);
    }
}", "EDIT hello.world\n'RIB\nWORLD\nTHERE\nCenter\n\nEDIT abc\n'RIB2\nB\nX\n\n");

            Assert.Contains("[Paragraph]", output);
            // hello.world is selected whole and upper-cased, and undo and redo cancel out. WORLD
            // becomes THERE, and symbol "0" appends %%d, while "none" adds nothing.
            Assert.Contains("|contents HELLO.THERE%%d", output);
            // After RIB2 the second editor's contents are expected back as abc.
            Assert.Contains("|contents abc", output);
        }

        [Fact]
        public void RibbonStringsTooltipsExtendedPropertiesAndControlEventsReachAddIns()
        {
            // Looks up ID_Line's tooltip, then a differently cased key, an unknown key and null.
            // It also asks for an extended property before and after a handler is added.
            string output = Run(@"
public static class Commands
{
    [CommandMethod(""TIPS"")]
    public static void Tips()
    {
        string key = TooltipResIndexer.getExtTipString(""ID_Line"");
        Out.W(""tip "" + key + "" "" + SupportResourceUtil.GetString(key) + "" picture "" + TooltipResIndexer.getExtTipImgName(""ID_Line"", true));
        Out.W(""unknown ["" + TooltipResIndexer.getExtTipString(""id_line"") + ""]["" + SupportResourceUtil.GetString(""ID_RB0000"") + ""]["" + SupportResourceUtil.GetString(null) + ""]"");
        Out.W(""none "" + (ExtendedPropertyManager.TryGetExtendedProperty(""Weight"", null, ""Layer"") == null));
        ExtendedPropertyManager.RegisterExtendedProperty += (s, e) =>
        {
            if (e.PropertyName == ""Weight"" && e.DataItemType == ""Layer"")
                e.PropertyDesc = System.ComponentModel.TypeDescriptor.CreateProperty(typeof(Commands), ""Weight"", typeof(double));
        };
        Out.W(""weight "" + ExtendedPropertyManager.TryGetExtendedProperty(""Weight"", null, ""Layer"").PropertyType.Name + "" other "" + (ExtendedPropertyManager.TryGetExtendedProperty(""Weight"", null, ""Text"") == null));
        RibbonUpdataEngine.Instance().RibbonControlEvent += (s, e) => Out.W(""control "" + e.ControlId + "" "" + e.EventType);
        RibbonControlEventArgs args = new RibbonControlEventArgs(""LayerCombo"");
        args.EventType = RibbonControlEventArgs.ControlEventType.kDropDownClose;
        RibbonUpdataEngine.Instance().FireRibbonControlEvent(null, args);
        Out.W(""numbering "" + new IPENumberingTypeEnumConverter(typeof(IPENumberingType)).ConvertFrom(""NumberingBullet""));
    }
}", "TIPS\n");

            // Tooltip keys match by case: id_line gives an empty string, as do an unknown resource
            // key and a null key.
            Assert.Contains("|tip ID_RB4700 Creates straight line segments. picture ZWRC_LINE_TIP_LIGHT|unknown [][][]", output);
            // Without a handler no property is found. The handler supplies a double descriptor
            // only for Weight on Layer, so Text still gets null. The control event arrives with
            // its id and event type.
            Assert.Contains("|none True|weight Double other True|control LayerCombo kDropDownClose|numbering NumberingBullet", output);
        }
    }
}
