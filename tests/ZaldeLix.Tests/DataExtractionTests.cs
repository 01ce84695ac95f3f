using System;
using System.IO;
using Xunit;

namespace ZaldeLix.Tests
{
    /// <summary>
    /// Every test writes its files under the folder HostRun.Drawing returns and runs its own host,
    /// so the tests share nothing but the Prelude and Doors text.
    /// </summary>
    public class DataExtractionTests
    {
        /// <summary>
        /// The opening of the plug-in's source: it leaves class Cmds open, so each test appends its
        /// command methods and the closing brace. W writes one line to the active document's
        /// editor; V formats with the invariant culture, so numbers print with a dot; Dump prints a
        /// table's column captions and then each row, cells joined by ";"; Select picks types and
        /// properties by global name from the discovered descriptors.
        /// </summary>
        private const string Prelude = @"
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.DataExtraction;
using EvnoTec.ZaldeLix.Runtime;
public static class Cmds
{
    static void W(string format, params object[] args) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(format + ""\n"", args); }
    static string V(object v) { return Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture); }
    static void Dump(string tag, DataTable t)
    {
        W(""|{0} cols {1}"", tag, string.Join("";"", t.Columns.Cast<DataColumn>().Select(c => c.Caption)));
        foreach (DataRow r in t.Rows) W(""|{0} row {1}"", tag, string.Join("";"", r.ItemArray.Select(V)));
    }
    static DxDrawingDataExtractor Extractor(DxExtractionSettings es) { return (DxDrawingDataExtractor)es.DrawingDataExtractor; }
    static void Select(DxDrawingDataExtractor ex, string[] types, string[] props)
    {
        ex.Settings.SetSelectedTypesAndProperties(ex.DiscoveredTypesAndProperties, types.ToList(), props.ToList());
    }
";

        /// <summary>
        /// Doubles each backslash so that a path can be spliced between quotes into the generated
        /// source as an ordinary string literal; without it a Windows path would be read as escape
        /// sequences.
        /// </summary>
        private static string Escape(string path)
        {
            return path.Replace("\\", "\\\\");
        }

        /// <summary>
        /// A DOOR block shared by several tests: the WIDTH attribute definition defaults to 900,
        /// MAKER is a constant attribute, and the line of 1000 units gives nested extraction an
        /// entity inside the block.
        /// </summary>
        private const string Doors = @"
  <blockdef name=""DOOR"">
    <attdef tag=""WIDTH"" value=""900"" position=""0,0""/>
    <attdef tag=""MAKER"" value=""Acme"" position=""0,1"" constant=""true""/>
    <line start=""0,0"" end=""1000,0""/>
  </blockdef>";

        [Fact]
        public void DiscoveryGivesATypePerEntityClassAndBlockWithAttributesDynamicAndDrawingProperties()
        {
            // The drawing carries summary fields, a custom property, a dynamic block WINDOW with
            // one hidden dynamic property, and a block UNUSED that no insert references.
            string drawing = HostRun.Drawing("plan.dwg", @"<drawing insunits=""Millimeters"" editingtime=""90"">
  <summary title=""Ground floor"" author=""Ann""><custom name=""Project"" value=""P-12""/></summary>" + Doors + @"
  <blockdef name=""WINDOW""><dynprop name=""Width"" type=""distance"" value=""1200""/><dynprop name=""Hidden"" value=""x"" show=""false""/><text position=""0,0"" value=""W""/></blockdef>
  <blockdef name=""UNUSED""><line start=""0,0"" end=""1,0""/></blockdef>
  <line start=""0,0"" end=""10,0""/>
  <circle center=""5,5"" radius=""2""/>
  <insert name=""DOOR"" position=""20,0""><attribute tag=""WIDTH"" value=""800""/></insert>
  <insert name=""WINDOW"" position=""40,0""><dynprop name=""Width"" value=""1500""/></insert>
</drawing>");
            // ContainsKey picks out of the shown names only those a descriptor has, so an assert
            // that ends right after the expected names also proves the rest are absent.
            string plugin = HostRun.Plugin(Prelude + @"
    [CommandMethod(""DXDISC"")]
    public static void Disc()
    {
        DxDrawingDataExtractor ex = Extractor(new DxExtractionSettings());
        W(""|discovered {0}"", ex.DiscoverTypesAndProperties(HostApplicationServices.WorkingDatabase));
        string[] shown = { ""BlockReferenceAttribute.WIDTH"", ""BlockReferenceAttribute.MAKER"", ""BlockReferenceDynamicProperty.Width"", ""BlockReferenceDynamicProperty.Hidden"",
            ""Position.X"", ""Radius"", ""AcDxObjectTypeName"", ""AcDxDwgSummaryDwgTitle"", ""AcDxDwgSummaryDwgAuthor"", ""CustomProperty.Project"" };
        foreach (IDxTypeDescriptor d in ex.DiscoveredTypesAndProperties.OrderBy(t => t.GlobalName))
            if (d.IsInUse || d.GlobalName.EndsWith(""UNUSED""))
                W(""|type {0} [{1}] {2}: {3}"", d.GlobalName, d.DisplayName, d.IsInUse, string.Join("","", shown.Where(p => d.PropertyMap.ContainsKey(p)).Select(p => p + ""="" + d.PropertyMap[p].DisplayName)));
        // The exclusion list shipped beside the layer leaves out the wrappers' own members and collections.
        string[] left = { ""UnmanagedObject"", ""IsDisposed"", ""AutoDelete"", ""Hyperlinks"", ""AttributeCollection"" };
        W(""|left out {0}"", !ex.DiscoveredTypesAndProperties.Any(d => left.Any(p => d.PropertyMap.ContainsKey(p))));
        // A drawing never saved has no file: its drawing properties read with the file fields empty.
        Database mem = new Database(true, true);
        using (Transaction tr = mem.TransactionManager.StartTransaction())
        {
            Circle c = new Circle();
            ((BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(mem), OpenMode.ForWrite)).AppendEntity(c);
            tr.AddNewlyCreatedDBObject(c, true);
            W(""|unsaved name '{0}'"", System.ComponentModel.TypeDescriptor.GetProperties(c)[""AcDxDwgSummaryDwgName""].GetValue(c));
        }
        // With child entities the entities inside the inserted blocks are discovered too.
        ex.Settings.ExtractFlags = ExtractFlags.ChildEntityOnly;
        ex.DiscoverTypesAndProperties(HostApplicationServices.WorkingDatabase);
        W(""|child text {0}"", ex.DiscoveredTypesAndProperties.Single(d => d.GlobalName.EndsWith("".DBText"")).IsInUse);
    }
}", "System.Data.dll", "System.Xml.dll");
            // The second argument opens the drawing before the typed lines run; the plug-in's path
            // follows NETLOAD on the same line, so it answers that command's first prompt.
            string output = HostRun.Run("NETLOAD " + plugin + "\nDXDISC\n", drawing);

            Assert.Contains("|discovered True", output);
            // The constant MAKER attribute is discovered like WIDTH, and the drawing-wide
            // properties (summary title, author, custom Project) are attached to the block type
            // too; Position.X reads as "Position X".
            Assert.Contains("|type BlockReferenceTypeDescriptor.DOOR [DOOR] True: BlockReferenceAttribute.WIDTH=WIDTH,BlockReferenceAttribute.MAKER=MAKER,Position.X=Position X,AcDxObjectTypeName=Name,AcDxDwgSummaryDwgTitle=Title,AcDxDwgSummaryDwgAuthor=Author,CustomProperty.Project=Project", output);
            // The WINDOW list goes straight from Width to Position.X, so the dynamic property
            // Hidden, declared with show="false", is not offered.
            Assert.Contains("|type BlockReferenceTypeDescriptor.WINDOW [WINDOW] True: BlockReferenceDynamicProperty.Width=Width,Position.X=Position X,", output);
            Assert.Contains("|type EvnoTec.ZaldeLix.DatabaseServices.Circle [Circle] True: Radius=Radius,AcDxObjectTypeName=Name,", output);
            Assert.Contains("|type EvnoTec.ZaldeLix.DatabaseServices.Line [Line] True:", output);
            // The loop also prints any type whose name ends in UNUSED, in use or not, so no such
            // text after the discovery line means no type was made at all for a block nothing
            // inserts.
            Assert.DoesNotContain("UNUSED", output.Substring(output.IndexOf("|discovered")));
            Assert.Contains("|left out True", output);
            Assert.Contains("|unsaved name ''", output);
            // Only with ChildEntityOnly set does the text inside the WINDOW definition count as an
            // entity in use.
            Assert.Contains("|child text True", output);
        }

        [Fact]
        public void DiscoveryOverTheDrawingListTakesFilesAndFolderWildcardsWithSubfoldersFromTheDxeFolder()
        {
            // The drawing is only made for its folder, which becomes the root the project folder
            // is built in.
            string root = Path.GetDirectoryName(HostRun.Drawing("work.dwg"));
            string project = Path.Combine(root, "project");
            Directory.CreateDirectory(Path.Combine(project, "dwgs", "sub"));
            // The .dwt file sits in the scanned folder, but the *.dwg wildcard must leave it out;
            // b.dwg one level down is found only because the folder entry includes subfolders.
            File.WriteAllText(Path.Combine(project, "dwgs", "a.dwg"), "<drawing><blockdef name=\"A\"/><insert name=\"A\" position=\"0,0\"/></drawing>");
            File.WriteAllText(Path.Combine(project, "dwgs", "sub", "b.dwg"), "<drawing><blockdef name=\"B\"/><insert name=\"B\" position=\"0,0\"/></drawing>");
            File.WriteAllText(Path.Combine(project, "dwgs", "c.dwt"), "<drawing><blockdef name=\"C\"/><insert name=\"C\" position=\"0,0\"/></drawing>");
            File.WriteAllText(Path.Combine(project, "single.dwg"), "<drawing><circle center=\"0,0\" radius=\"1\"/></drawing>");
            // Moving the project after saving checks that the .dxe file stores its drawings
            // relative to its own folder, so they are found again at the new place.
            string moved = Path.Combine(root, "moved");
            // The progress handler collects each file name once, skipping empty ones; the names
            // are cut to paths under the moved folder, with forward slashes, so the assert does
            // not depend on the root or the platform.
            string plugin = HostRun.Plugin(Prelude + @"
    [CommandMethod(""DXLIST"")]
    public static void List()
    {
        string project = """ + Escape(project) + @""", moved = """ + Escape(moved) + @""";
        DxExtractionSettings es = new DxExtractionSettings();
        IDxFileList list = Extractor(es).Settings.DrawingList;
        list.AddFile(new DxFileReference(project, Path.Combine(project, ""single.dwg"")));
        list.AddFolder(new DxFolder(new DxFileReference(project, Path.Combine(project, ""dwgs"")), ""*.dwg"", true, true, true));
        es.Save(Path.Combine(project, ""project.dxe""));
        Directory.Move(project, moved);
        DxDrawingDataExtractor ex = Extractor((DxExtractionSettings)DxExtractionSettings.FromFile(Path.Combine(moved, ""project.dxe"")));
        List<string> files = new List<string>();
        ex.OnProgress += (s, e) => { if (e.FileName.Length > 0 && !files.Contains(e.FileName)) files.Add(e.FileName); };
        W(""|discovered {0}"", ex.DiscoverTypesAndProperties(moved));
        W(""|files {0}"", string.Join("","", files.Select(f => f.Substring(moved.Length + 1).Replace('\\', '/')).OrderBy(f => f)));
        W(""|types {0}"", string.Join("","", ex.DiscoveredTypesAndProperties.Where(t => t.IsInUse).Select(t => t.GlobalName).OrderBy(n => n)));
    }
}", "System.Data.dll", "System.Xml.dll");
            // No drawing is passed, so the host opens a new drawing for the command to run in.
            string output = HostRun.Run("NETLOAD " + plugin + "\nDXLIST\n");

            Assert.Contains("|discovered True", output);
            // Every listed path lies under the moved folder, and c.dwt is absent.
            Assert.Contains("|files dwgs/a.dwg,dwgs/sub/b.dwg,single.dwg", output);
            Assert.Contains("|types BlockReferenceTypeDescriptor.A,BlockReferenceTypeDescriptor.B,EvnoTec.ZaldeLix.DatabaseServices.Circle", output);
        }

        [Fact]
        public void ExtractionFollowsTheFlagsInTheWorkingDrawingsUnitsAndReportsDrawingsItCannotRead()
        {
            // The working drawing is in meters while a.dwg and its xref are in millimeters, so
            // every extracted length and coordinate is divided by 1000: the 2000 line reads 2, and
            // the ROOM insert at 5000 holding a DOOR at 100 gives 5.1.
            string work = HostRun.Drawing("work.dwg", "<drawing insunits=\"Meters\"><line start=\"0,0\" end=\"1,0\"/></drawing>");
            string dir = Path.GetDirectoryName(work);
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            // ROOM nests a DOOR, and SITE attaches sub/site.dwg as an xref, so nested and xref
            // rows appear only with the matching flags.
            File.WriteAllText(Path.Combine(dir, "a.dwg"), @"<drawing insunits=""Millimeters"">" + Doors + @"
  <blockdef name=""ROOM""><insert name=""DOOR"" position=""100,0""><attribute tag=""WIDTH"" value=""700""/></insert></blockdef>
  <xref name=""SITE"" path=""sub/site.dwg""/>
  <insert name=""ROOM"" position=""5000,0""/>
  <insert name=""DOOR"" position=""0,0""/>
  <insert name=""SITE"" position=""0,0""/>
  <line start=""0,0"" end=""2000,0""/>
</drawing>");
            File.WriteAllText(Path.Combine(dir, "sub", "site.dwg"), "<drawing insunits=\"Millimeters\"><line start=\"0,0\" end=\"3000,0\"/></drawing>");
            // missing.dwg is never written and bad.dwg is not a drawing: both must be reported
            // unreadable and the extraction still return true for a.dwg.
            File.WriteAllText(Path.Combine(dir, "bad.dwg"), "not a drawing");
            // Discovery here runs over the folder holding the listed drawings; the selection then
            // spans Line and DOOR, so each row fills only the columns its type has and leaves the
            // others empty.
            string plugin = HostRun.Plugin(Prelude + @"
    [CommandMethod(""DXEXT"")]
    public static void Ext()
    {
        string dir = """ + Escape(dir) + @""";
        DxExtractionSettings es = new DxExtractionSettings();
        DxDrawingDataExtractor ex = Extractor(es);
        foreach (string f in new[] { ""a.dwg"", ""missing.dwg"", ""bad.dwg"" })
            ex.Settings.DrawingList.AddFile(new DxFileReference(dir, Path.Combine(dir, f)));
        ex.OnError += (s, e) => W(""|unreadable {0}"", string.Join("","", e.Filenames.Select(Path.GetFileName)));
        int progress = 0;
        ex.OnProgress += (s, e) => progress++;
        ex.DiscoverTypesAndProperties(dir);
        Select(ex, new[] { ""EvnoTec.ZaldeLix.DatabaseServices.Line"", ""BlockReferenceTypeDescriptor.DOOR"" },
            new[] { ""AcDxObjectTypeName"", ""Length"", ""StartPoint.X"", ""Position.X"", ""BlockReferenceAttribute.WIDTH"" });
        foreach (ExtractFlags flags in new[] { ExtractFlags.None, ExtractFlags.Nested | ExtractFlags.XrefDependent })
        {
            ex.Settings.ExtractFlags = flags;
            W(""|extracted {0} {1}"", flags, ex.ExtractData(dir));
            Dump(flags.ToString(), ex.ExtractedData);
        }
        W(""|progress {0} xrefs {1}"", progress > 0, string.Join("","", ex.Settings.DrawingList.XrefFiles.Select(f => Path.GetFileName(f.ToString()))));
        W(""|working {0}"", ex.ExtractData(HostApplicationServices.WorkingDatabase));
        Dump(""working"", ex.ExtractedData);
    }
}", "System.Data.dll", "System.Xml.dll");
            string output = HostRun.Run("NETLOAD " + plugin + "\nDXEXT\n", work);

            // Both unreadable drawings arrive in one error event, in the order they were listed.
            Assert.Contains("|unreadable missing.dwg,bad.dwg", output);
            Assert.Contains("|extracted None True", output);
            // Extraction puts the handle column AcDxHandleData first and shows the rest by display
            // name.
            Assert.Contains("|None cols AcDxHandleData;Name;Length;StartPoint X;Position X;WIDTH", output);
            // The DOOR inserted without an attribute element gives an empty WIDTH cell.
            Assert.Contains("|None row 10;DOOR;;;0;", output);
            Assert.Contains("|None row 12;Line;2;0;;", output);
            // Rows of nested objects carry a handle path beginning with the ROOM insert's handle,
            // F, as the Nested rows show; with no flags none appear.
            Assert.DoesNotContain("|None row F", output);
            // The handle cell joins the handles of the inserts leading to an object, so the DOOR
            // inside ROOM reads "F 7 D" and the line inside that DOOR one step deeper reads "F 7 D
            // 6 C", its start at 5000 + 100 + 0 mm = 5.1.
            Assert.Contains("|Nested, XrefDependent row F 7 D;DOOR;;;5.1;700", output);
            Assert.Contains("|Nested, XrefDependent row F 7 D 6 C;Line;1;5.1;;", output);
            // With XrefDependent the xref's 3000 mm line is extracted as 3 in the working units.
            Assert.Contains("|Nested, XrefDependent row 11 8 9;Line;3;0;;", output);
            // Progress fired at least once, and the drawing list recorded the xref it met while
            // reading a.dwg.
            Assert.Contains("|progress True xrefs site.dwg", output);
            Assert.Contains("|working True", output);
            // Extracting the working drawing itself gives its 1 m line; its handle is matched by
            // pattern only, since the test does not fix it.
            Assert.Matches(@"\|working row [0-9A-F]+;Line;1;0;;", output);
        }

        [Fact]
        public void TheReportFiltersSortsGroupsTotalsComputesFormatsHidesReordersAndLinksExternalData()
        {
            // Two DOOR inserts are identical (layer Doors, WIDTH 800), so in aggregate mode they
            // merge into one row of count 2; the 2.25 line later shows the length format.
            string drawing = HostRun.Drawing("doors.dwg", @"<drawing>
  <layer name=""Doors""/>" + Doors + @"
  <insert name=""DOOR"" layer=""Doors"" position=""0,0""><attribute tag=""WIDTH"" value=""800""/></insert>
  <insert name=""DOOR"" layer=""Doors"" position=""0,0""><attribute tag=""WIDTH"" value=""800""/></insert>
  <insert name=""DOOR"" layer=""Doors"" position=""0,0""><attribute tag=""WIDTH"" value=""700""/></insert>
  <insert name=""DOOR"" position=""0,0""><attribute tag=""WIDTH"" value=""600""/></insert>
  <line start=""0,0"" end=""2.25,0""/>
</drawing>");
            // The report is taken over in steps, each printed: grouping, plain rows, filters,
            // column names, sort, a formula, a footer, hiding, removal of dependent formulas,
            // reordering, a unit format and a link to an external table.
            string plugin = HostRun.Plugin(Prelude + @"
    [CommandMethod(""DXREP"")]
    public static void Rep()
    {
        DxExtractionSettings es = new DxExtractionSettings();
        DxDrawingDataExtractor ex = Extractor(es);
        Database db = HostApplicationServices.WorkingDatabase;
        ex.DiscoverTypesAndProperties(db);
        Select(ex, new[] { ""EvnoTec.ZaldeLix.DatabaseServices.Line"", ""BlockReferenceTypeDescriptor.DOOR"" },
            new[] { ""AcDxObjectTypeName"", ""Layer"", ""Length"", ""BlockReferenceAttribute.WIDTH"" });
        ex.ExtractData(db);
        DxReport report = (DxReport)es.Report;
        Dump(""grouped"", report.CreateReport(ex.ExtractedData, ex.Settings.SelectedTypesAndProperties));
        report.UnAggregateIdenticalRows();
        W(""|plain rows {0}"", report.CreateTable().Rows.Count);
        report.AggregateIdenticalRows();
        W(""|filter {0} {1} {2} {3}"", report.AddFilter(report.IndexOf(""Layer""), ""Layer = 'Doors'""), report.AddFilter(report.IndexOf(""Layer""), ""[Nope] = 1""),
            report.AddFilter(report.IndexOf(""Layer""), ""Layer = ""), report.FilterExpression);
        W(""|names {0}"", string.Join("","", report.ParseColNames(""XLength+Length+AcDxCount"")));
        report.SortSpecification = ""[BlockReferenceAttribute.WIDTH] ASC"";
        report.InsertFormulaCol(report.Count, ""Double count"", ""AcDxCount*2"", ""Count*2"");
        report.AddFooter(report.IndexOf(""AcDxCount""), DxSubTotalMode.Sum);
        report.HideColumn(report.IndexOf(""Layer""));
        Dump(""filtered"", report.CreateTable());
        report.ResetAllFilters();
        report.RemoveFooter(report.IndexOf(""AcDxCount""));
        W(""|footer removed {0}"", string.Join("","", report.CreateTable().Rows.Cast<DataRow>().Select(r => V(r[""AcDxCount""]))));
        report.SortSpecification = ""[AcDxObjectTypeName] DESC"";
        report.ShowAllCols();
        // Formulas placed before the one removed that refer to it, directly or through each other, go with it.
        report.InsertFormulaCol(1, ""Quad count"", ""Formula_0*2"", ""Double count*2"");
        report.InsertFormulaCol(2, ""Octo count"", ""Formula_1*2"", ""Quad count*2"");
        report.RemoveFormulaCol(report.IndexOf(""Formula_0""));
        report.ChangeColumnPos(new List<string> { ""BlockReferenceAttribute.WIDTH"", ""Length"", ""AcDxObjectTypeName"", ""AcDxCount"", ""Layer"", ""AcDxHandleData"" });
        report[report.IndexOf(""Length"")].FormatInfo = new FormatInfo { Format = ""%lu4"" };
        DataTable external = new DataTable();
        external.Columns.Add(""Width"", typeof(string));
        external.Columns.Add(""Price"", typeof(double));
        external.Columns.Add(""Ignored"", typeof(string));
        external.Rows.Add(""800"", 120.5, ""x"");
        external.Rows.Add(""700"", 99, ""y"");
        MergeSetting merge = new MergeSetting { ExtractedDataKey = ""BlockReferenceAttribute.WIDTH"", ExternalDataKey = ""Width"", AdditionalCols = new List<string> { ""Price"" }, MergingTable = external };
        report.MergeTableRemovePrevious(merge);
        Dump(""linked"", report.CreateTable());
    }
}", "System.Data.dll", "System.Xml.dll");
            // The drawing given here is the one the command's working database holds.
            string output = HostRun.Run("NETLOAD " + plugin + "\nDXREP\n", drawing);

            // The report adds the Count column first and keeps the selected properties in order;
            // lengths print with four decimals.
            Assert.Contains("|grouped cols Count;Name;Layer;Length;WIDTH", output);
            Assert.Contains("|grouped row 1;DOOR;0;;600", output);
            Assert.Contains("|grouped row 1;DOOR;Doors;;700", output);
            Assert.Contains("|grouped row 1;Line;0;2.2500;", output);
            Assert.Contains("|grouped row 2;DOOR;Doors;;800", output);
            // Without aggregation each of the four doors and the line is a row of its own: 5.
            Assert.Contains("|plain rows 5", output);
            // Only the first filter is accepted: the second names an unknown column and the third
            // is incomplete, so the filter expression keeps the first alone.
            Assert.Contains("|filter True False False Layer = 'Doors'", output);
            // Only whole names of existing columns are returned, so XLength is dropped rather than
            // read as Length.
            Assert.Contains("|names Length,AcDxCount", output);
            Assert.Contains("|footer removed 1,1,1,2", output);
            // The Layer filter keeps the 700 and 800 doors, sorted by WIDTH ascending; the formula
            // doubles each count (1 gives 2.0000, 2 gives 4.0000), the footer sums the counts into
            // a last row 1 + 2 = 3, and the hidden Layer column is not in the table.
            Assert.Contains("|filtered cols Count;Name;Length;WIDTH;Double count\n|filtered row 1;DOOR;;700;2.0000\n|filtered row 2;DOOR;;800;4.0000\n|filtered row 3;;;;\n", output.Replace("\r", ""));
            // Quad and Octo count went with Formula_0, which they refer to, and the columns follow
            // the order given. The 2.25 length shows under the format "%lu4" as 0'-2 1/4". Price
            // comes from the external row whose Width equals the WIDTH cell; Ignored is not added,
            // and 600, with no match, gets an empty Price.
            Assert.Contains("|linked cols WIDTH;Length;Name;Count;Layer;Price\n|linked row ;0'-2 1/4\";Line;1;0;\n|linked row 800;;DOOR;2;Doors;120.5000\n|linked row 700;;DOOR;1;Doors;99.0000\n|linked row 600;;DOOR;1;0;\n", output.Replace("\r", ""));
        }

        [Fact]
        public void SettingsSavedToADxeFileReadBackWithTheSameContent()
        {
            // One DOOR inserted at x = 3 and one line: the X2 formula later gives 3 * 2 = 6.
            string drawing = HostRun.Drawing("plan.dwg", "<drawing>" + Doors + "<insert name=\"DOOR\" position=\"3,0\"><attribute tag=\"WIDTH\" value=\"800\"/></insert><line start=\"0,0\" end=\"1,0\"/></drawing>");
            string dxe = Path.Combine(Path.GetDirectoryName(drawing), "plan.dxe");
            // Describe flattens every saved part of the settings into one string, with property
            // keys sorted, so the settings written and those read back can be compared as text.
            string plugin = HostRun.Plugin(Prelude + @"
    static string Describe(DxExtractionSettings es)
    {
        DxDrawingDataExtractor ex = Extractor(es);
        IDxDrawingDataExtractorSettings s = ex.Settings;
        DxReport r = (DxReport)es.Report;
        IDxOutputSettings o = es.OutputSettings;
        return string.Join("" / "", new string[] {
            string.Join("","", s.DrawingList.Files.Select(f => Path.GetFileName(f.ToString()))),
            string.Join("","", s.DrawingList.Folders.Select(f => Path.GetFileName(f.Folder.ToString()) + "":"" + f.WildcardPattern + "":"" + f.IncludeSubFolders)),
            string.Join("","", s.SelectedTypesAndProperties.Select(t => t.GlobalName + ""("" + string.Join("" "", t.PropertyMap.Keys.OrderBy(k => k)) + "")"")),
            s.ExtractFlags.ToString(), string.Join("","", s.SelectedObjects.Select(h => h.ToString())),
            string.Join("","", r.Cast<IDxColumn2>().Select(c => c.GlobalName + "":"" + c.DisplayName + "":"" + c.Flags + "":"" + c.Filter + "":"" + c.Formula)),
            r.SortSpecification, r.InAggregateMode.ToString(),
            o.OuputFlags + "":"" + o.FileName + "":"" + o.FileOutputType + "":"" + o.TableStyleName + "":"" + o.UsePropertyNameAsColumnHeader,
            string.Join("","", es.WizardSettings.SelectedTypeNames) + "":"" + string.Join("","", es.WizardSettings.TypeNameAlias.Select(p => p.Key + ""="" + p.Value)) });
    }
    [CommandMethod(""DXSAVE"")]
    public static void Save()
    {
        Database db = HostApplicationServices.WorkingDatabase;
        DxExtractionSettings es = new DxExtractionSettings();
        DxDrawingDataExtractor ex = Extractor(es);
        ex.Settings.DrawingList.AddFile(new DxFileReference(Path.GetDirectoryName(db.Filename), db.Filename));
        ex.Settings.DrawingList.AddFolder(new DxFolder(new DxFileReference(Path.GetDirectoryName(db.Filename), Path.GetDirectoryName(db.Filename)), ""*.dwg"", true, true, false));
        ex.Settings.ExtractFlags = ExtractFlags.Nested | ExtractFlags.Xref;
        ex.Settings.SelectedObjects = new List<Handle> { new Handle(0x2A) };
        ex.DiscoverTypesAndProperties(db);
        Select(ex, new[] { ""BlockReferenceTypeDescriptor.DOOR"", ""EvnoTec.ZaldeLix.DatabaseServices.Line"" }, new[] { ""AcDxObjectTypeName"", ""AcDxObjectTypeGlobalName"", ""Layer"", ""Position.X"", ""BlockReferenceAttribute.WIDTH"" });
        ex.Settings.SelectedObjects = new List<Handle>();
        ex.ExtractData(db);
        ex.Settings.SelectedObjects = new List<Handle> { new Handle(0x2A) };
        DxReport r = (DxReport)es.Report;
        r.CreateReport(ex.ExtractedData, ex.Settings.SelectedTypesAndProperties);
        r.InsertFormulaCol(1, ""X2"", ""Position.X*2"", ""X*2"");
        r.HideColumn(r.IndexOf(""Layer""));
        r.AddFilter(r.IndexOf(""AcDxObjectTypeName""), ""AcDxObjectTypeName <> ''"");
        r.SortSpecification = ""[AcDxObjectTypeName] DESC"";
        es.OutputSettings.OuputFlags = DxOuputFlags.File | DxOuputFlags.Table;
        es.OutputSettings.FileName = ""out.csv"";
        es.OutputSettings.FileOutputType = AdoOutput.OutputType.csvUnicode;
        es.OutputSettings.TableStyleName = ""Standard"";
        es.OutputSettings.UsePropertyNameAsColumnHeader = true;
        es.WizardSettings.SelectedTypeNames.Add(""BlockReferenceTypeDescriptor.DOOR"");
        es.WizardSettings.TypeNameAlias[""BlockReferenceTypeDescriptor.DOOR""] = ""Door"";
        es.Save(""" + Escape(dxe) + @""");
        W(""|saved {0}"", Describe(es));
        DxExtractionSettings read = (DxExtractionSettings)DxExtractionSettings.FromFile(""" + Escape(dxe) + @""");
        W(""|read {0}"", Describe(read));
        W(""|same {0} {1}"", Describe(es) == Describe(read), read.Filename == """ + Escape(dxe) + @""");
        // A file another program saved with the same formatter is refused for the types it holds.
        string other = Path.Combine(Path.GetDirectoryName(db.Filename), ""other.dxe"");
        using (FileStream f = File.Create(other)) new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(f, new System.Collections.Queue(new[] { ""notes"" }));
        try { DxExtractionSettings.FromFile(other); } catch (System.Exception e) { W(""|other {0}"", e.GetType().Name); }
        DxDrawingDataExtractor rex = Extractor(read);
        rex.Settings.SelectedObjects = new List<Handle>();
        rex.ExtractData(db);
        Dump(""again"", read.Report.CreateReport(rex.ExtractedData, rex.Settings.SelectedTypesAndProperties));
    }
}", "System.Data.dll", "System.Xml.dll");
            // The handle is cleared only around the extraction so that every object is extracted,
            // and set again so that the saved settings still carry it.
            string output = HostRun.Run("NETLOAD " + plugin + "\nDXSAVE\n", drawing);

            Assert.Contains("|saved plan.dwg / ", output);
            // The selected DOOR type keeps all five chosen properties across saving.
            Assert.Contains("BlockReferenceTypeDescriptor.DOOR(AcDxObjectTypeGlobalName AcDxObjectTypeName BlockReferenceAttribute.WIDTH Layer Position.X)", output);
            // The inserted formula column gets the name Formula_0, its display name X2, the flag
            // Formula and an empty filter.
            Assert.Contains("Formula_0:X2:Formula::Position.X*2", output);
            Assert.Contains("File, Table:out.csv:csvUnicode:Standard:True", output);
            // Describe gives the same text before and after, and the read settings remember the
            // file they came from.
            Assert.Contains("|same True True", output);
            // A binary-serialized file holding other types is refused with a
            // SerializationException, not read as settings.
            Assert.Contains("|other SerializationException", output);
            // The read report keeps X2 at position 1 and Layer hidden.
            Assert.Contains("|again cols Count;X2;Name;Position X;WIDTH", output);
            // With Nested read back, the line inside the DOOR insert and the drawing's own line
            // differ in no shown column, so they aggregate into one row of count 2; the descending
            // name sort puts it before the door.
            Assert.Contains("|again row 2;;Line;;", output);
            // The Name cell shows the wizard's alias Door for the DOOR type, and X2 is 3 * 2 = 6.
            Assert.Contains("|again row 1;6.0000;Door;3.0000;800", output);
        }

        [Fact]
        public void ALegacyBlkTemplateLoadsAsSettingsWithItsDrawingsFlagsAndColumnsAsProperties()
        {
            // other.dwg is written as an empty drawing so that both drawings in the template
            // exist.
            string drawing = HostRun.Drawing("plan.dwg", "<drawing>" + Doors + "<insert name=\"DOOR\" position=\"3,0\"><attribute tag=\"WIDTH\" value=\"800\"/></insert></drawing>");
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(drawing), "other.dwg"), "<drawing/>");
            // The legacy column type is reached by reflection by name and built with one legacy
            // name for all its names, as the old wizard's file would hold.
            string plugin = HostRun.Plugin(Prelude + @"
    [CommandMethod(""DXBLK"")]
    public static void Blk()
    {
        // A .blk as the legacy wizard saved it: the Template, binary serialized, with legacy column names.
        string dwg = HostApplicationServices.WorkingDatabase.Filename, blk = Path.ChangeExtension(dwg, "".blk"");
        Template t = new Template();
        t.ExtractSettings.Drawings.Add(dwg);
        t.ExtractSettings.Drawings.Add(Path.Combine(Path.GetDirectoryName(dwg), ""other.dwg""));
        t.ExtractSettings.ExtractFlags = ExtractFlags.Nested;
        Type column = typeof(Template).Assembly.GetType(""EvnoTec.ZaldeLix.DataExtraction.DxColumn"");
        foreach (string n in new[] { ""BlockName"", ""EntityLayer"", ""BlockPositionX"", ""AcDxPropName_Quantity"", ""BlockReferenceAttribute.WIDTH"" })
            t.ExtractSettings.Columns.Add((IDxColumn)Activator.CreateInstance(column, n, n, n, """", typeof(BlockReference)));
        using (FileStream f = File.Create(blk)) new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(f, t);
        DxExtractionSettings es = (DxExtractionSettings)DxExtractionSettings.FromFile(blk);
        IDxDrawingDataExtractorSettings s = Extractor(es).Settings;
        W(""|files {0} flags {1}"", string.Join("","", s.DrawingList.Files.Select(f => Path.GetFileName(f.ToString())).OrderBy(f => f)), s.ExtractFlags);
        W(""|properties {0}"", string.Join("","", es.WizardSettings.SelectedPropertyNames));
        W(""|selected {0}"", string.Join("","", s.SelectedTypesAndProperties.Select(d => d.GlobalName + ""("" + string.Join("" "", d.PropertyMap.Keys.OrderBy(k => k)) + "")"")));
    }
}", "System.Data.dll", "System.Xml.dll");
            string output = HostRun.Run("NETLOAD " + plugin + "\nDXBLK\n", drawing);

            // The drawings come back as file references, sorted here by name, and the Nested flag
            // is kept.
            Assert.Contains("|files other.dwg,plan.dwg flags Nested\n", output);
            // The legacy names map to the current properties: BlockName to AcDxObjectTypeName,
            // EntityLayer to Layer and BlockPositionX to Position.X; AcDxPropName_Quantity has
            // none and is dropped, and the attribute name passes through.
            Assert.Contains("|properties AcDxObjectTypeName,Layer,Position.X,BlockReferenceAttribute.WIDTH\n", output);
            // The mapped properties are selected on the DOOR type, one each, with their keys in
            // sorted order.
            Assert.Contains("|selected BlockReferenceTypeDescriptor.DOOR(AcDxObjectTypeName BlockReferenceAttribute.WIDTH Layer Position.X)\n", output);
        }
    }
}
