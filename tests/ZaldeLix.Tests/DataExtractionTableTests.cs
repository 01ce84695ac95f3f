/*
 * Checks tables linked to data-extraction (.dxe) files: adapter registration, filling a linked
 * table, listing and repathing its source files, the extraction records kept in its extension
 * dictionary, and updating outdated tables on save, plot, publish, open and eTransmit. In Prelude,
 * MakeLinkedTable writes a .dxe for DOOR widths and links a new model-space table to it, and Rows
 * renders a table as text. Run adds a command body, closes Cmds and types the given script. Rows
 * are separated by ";" and cells by ",".
 */
using System;
using System.IO;
using Xunit;

namespace ZaldeLix.Tests
{
    public class DataExtractionTableTests
    {
        /// <summary>
        /// Adapter is the id a link is created with and the id asked of DataAdapterManager.
        /// MakeLinkedTable sets a new ACAD_DATALINK dictionary in the named objects dictionary on
        /// every call, then sizes the table 1 by 1 before linking cell 0,0. Given ObjectId.Null,
        /// Rows takes the first table in model space of the working database; the IsNull check in
        /// the loop keeps the first one found.
        /// </summary>
        private const string Prelude = @"
using System;
using System.Collections;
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
    const string Adapter = ""EvnoTec.ZaldeLix.DataExtraction.DxDataLinkAdapter"";
    static void W(string format, params object[] args) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(format + ""\n"", args); }
    // A .dxe next to the drawing that extracts its DOOR blocks' WIDTH, and a table linked to it.
    static ObjectId MakeLinkedTable(Database db, string dxe)
    {
        DxExtractionSettings es = new DxExtractionSettings();
        DxDrawingDataExtractor ex = (DxDrawingDataExtractor)es.DrawingDataExtractor;
        ex.Settings.DrawingList.AddFile(new DxFileReference(Path.GetDirectoryName(dxe), db.Filename));
        ex.DiscoverTypesAndProperties(db);
        ex.Settings.SetSelectedTypesAndProperties(ex.DiscoveredTypesAndProperties, new List<string> { ""BlockReferenceTypeDescriptor.DOOR"" }, new List<string> { ""BlockReferenceAttribute.WIDTH"" });
        es.OutputSettings.UsePropertyNameAsColumnHeader = true;
        es.Save(dxe);
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            DBDictionary nod = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);
            DBDictionary links = new DBDictionary();
            nod.SetAt(""ACAD_DATALINK"", links);
            DataLink link = new DataLink { Name = ""Doors"", DataAdapterId = Adapter, ConnectionString = dxe };
            ObjectId linkId = links.SetAt(""Doors"", link);
            BlockTableRecord ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
            Table table = new Table();
            ObjectId id = ms.AppendEntity(table);
            table.SetSize(1, 1);
            table.SetDataLink(0, 0, linkId, true);
            tr.Commit();
            return id;
        }
    }
    // The rows of the table, or of the active drawing's first table.
    static string Rows(ObjectId id)
    {
        if (id.IsNull)
        {
            Database db = HostApplicationServices.WorkingDatabase;
            using (Transaction tr = db.TransactionManager.StartTransaction())
                foreach (ObjectId e in (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead))
                    if (id.IsNull && tr.GetObject(e, OpenMode.ForRead) is Table) id = e;
        }
        using (Transaction tr = id.Database.TransactionManager.StartTransaction())
        {
            Table t = (Table)tr.GetObject(id, OpenMode.ForRead);
            List<string> rows = new List<string>();
            for (int r = 0; r < t.Rows.Count; r++)
            {
                List<string> cells = new List<string>();
                for (int c = 0; c < t.Columns.Count; c++) cells.Add(Convert.ToString(t.Cells[r, c].Value));
                rows.Add(string.Join("","", cells));
            }
            return string.Join("";"", rows);
        }
    }
";

        /// <summary>
        /// Both inserts carry WIDTH 800 while the block's default is 900, so the extraction gives
        /// one row with count 2: "Count,WIDTH;2,800".
        /// </summary>
        private const string Doors = @"<drawing>
  <blockdef name=""DOOR""><attdef tag=""WIDTH"" value=""900"" position=""0,0""/></blockdef>
  <insert name=""DOOR"" position=""0,0""><attribute tag=""WIDTH"" value=""800""/></insert>
  <insert name=""DOOR"" position=""5,0""><attribute tag=""WIDTH"" value=""800""/></insert>
</drawing>";

        /// <summary>
        /// Unlike the Run in the file tests, typed is the whole script after NETLOAD, so every line
        /// in it must end in "\n".
        /// </summary>
        private static string Run(string body, string typed, params string[] drawings)
        {
            string plugin = HostRun.Plugin(Prelude + body + "}\n", "System.Data.dll", "System.Xml.dll");
            return HostRun.Run("NETLOAD " + plugin + "\n" + typed, drawings).Replace("\r", "");
        }

        [Fact]
        public void TheLayersExtensionApplicationRegistersTheDataLinkAdapterAtStart()
        {
            string output = Run(@"
    [CommandMethod(""DXAPP"")]
    public static void App()
    {
        DataAdapter a = DataAdapterManager.GetDataAdapter(Adapter);
        W(""|adapter {0} / {1} / {2}"", a.GetType().Name, a.Name, a.Description);
    }
", "DXAPP\n");

            // The adapter, found by its id, is a DxDataAdapter with its name and description,
            // registered before any command of the plug-in ran.
            Assert.Contains("|adapter DxDataAdapter / Data Extraction Adapter / Data Adapter for Data Extraction files", output);
        }

        [Fact]
        public void ALinkedTableIsFilledFromAFreshExtractionAndTheLinkListsValidatesAndRepathsItsFiles()
        {
            string drawing = HostRun.Drawing("plan.dwg", Doors);
            string dir = Path.GetDirectoryName(drawing);
            // MakeLinkedTable fills the table from a fresh extraction. gone.dwg is then added to
            // the saved .dxe but does not exist, so GetSourceFiles lists only doors.dxe and
            // plan.dwg. RepathSourceFiles with eAlwaysStorePath stores the bare name doors.dxe,
            // which stays valid. After the .dxe is renamed, the link turns invalid and
            // GetSourceFiles throws.
            string output = Run(@"
    [CommandMethod(""DXTABLE"")]
    public static void Tbl()
    {
        Database db = HostApplicationServices.WorkingDatabase;
        string dxe = Path.Combine(Path.GetDirectoryName(db.Filename), ""doors.dxe"");
        ObjectId id = MakeLinkedTable(db, dxe);
        W(""|table {0} dx {1}"", Rows(id), DxTableWrapper2.IsDxTable(id));
        // A drawing the .dxe lists that no longer exists is not a source file.
        DxExtractionSettings es = (DxExtractionSettings)DxExtractionSettings.FromFile(dxe);
        es.DrawingDataExtractor.Settings.DrawingList.AddFile(new DxFileReference(Path.GetDirectoryName(dxe), Path.Combine(Path.GetDirectoryName(dxe), ""gone.dwg"")));
        es.Save(dxe);
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            Table t = (Table)tr.GetObject(id, OpenMode.ForRead);
            DataLink link = (DataLink)tr.GetObject(t.GetDataLink()[0], OpenMode.ForWrite);
            W(""|valid {0} files {1}"", link.IsValid, string.Join("","", link.GetSourceFiles(DataLinkGetSourceContext.eEtransmit).Cast<string>().Select(Path.GetFileName)));
            link.RepathSourceFiles("""", PathOption.eAlwaysStorePath);
            W(""|relative {0} valid {1}"", link.ConnectionString, link.IsValid);
            File.Move(dxe, dxe + "".old"");
            W(""|moved valid {0}"", link.IsValid);
            try { link.GetSourceFiles(DataLinkGetSourceContext.eEtransmit); } catch (DataAdapterSourceFilesException e) { W(""|missing {0} {1}"", e.ErrorStatus, e.SourceFiles.Count); }
            tr.Commit();
        }
    }
", "DXTABLE\n", drawing);

            // The header row comes from the property names, the data row has count 2 and width
            // 800, and the new table counts as a data-extraction table.
            Assert.Contains("|table Count,WIDTH;2,800 dx True", output);
            // The "\n" after plan.dwg shows that no third name, such as gone.dwg, follows.
            Assert.Contains("|valid True files doors.dxe,plan.dwg\n", output);
            Assert.Contains("|relative doors.dxe valid True", output);
            Assert.Contains("|moved valid False", output);
            // The exception reports DataFileNotFound with one source file.
            Assert.Contains("|missing DataFileNotFound 1", output);
        }

        [Fact]
        public void ATablesExtractionDataInItsXrecordsIsReadChecksTheDrawingAndTrackingDataAndIsCleared()
        {
            // Put stores an Xrecord under a key in the table's extension dictionary, creating the
            // dictionary first if there is none. Header writes the header record with the
            // fingerprint as its last value; the drawing's own FingerprintGuid ties the table to
            // this drawing. The template is stored as its BinaryFormatter bytes, after their
            // length. "w.Template = w.Template" passes the template, now holding the tracking
            // table, back through the setter.
            string output = Run(@"
    static void Put(ObjectId table, string key, params TypedValue[] vals)
    {
        using (Transaction tr = table.Database.TransactionManager.StartTransaction())
        {
            DBObject t = tr.GetObject(table, OpenMode.ForWrite);
            if (t.ExtensionDictionary.IsNull) t.CreateExtensionDictionary();
            ((DBDictionary)tr.GetObject(t.ExtensionDictionary, OpenMode.ForWrite)).SetAt(key, new Xrecord { Data = new ResultBuffer(vals) });
            tr.Commit();
        }
    }
    static void Header(ObjectId id, string fingerprint)
    {
        Put(id, ""ADSK_DXHEADER"", new TypedValue(70, (short)7), new TypedValue(1, ""Doors""), new TypedValue(290, true), new TypedValue(290, false),
            new TypedValue(90, 0), new TypedValue(290, true), new TypedValue(290, true), new TypedValue(1, fingerprint));
    }
    [CommandMethod(""DXTRACK"")]
    public static void Track()
    {
        Database db = HostApplicationServices.WorkingDatabase;
        ObjectId id, door;
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            door = ((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead))[""DOOR""];
            id = ((BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite)).AppendEntity(new Table());
            tr.Commit();
        }
        MemoryStream blk = new MemoryStream();
        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(blk, new Template());
        Header(id, db.FingerprintGuid);
        Put(id, ""ADSK_DXTEMPLATE"", new TypedValue(90, (int)blk.Length), new TypedValue(310, blk.ToArray()));
        // Tracking: the DOOR block record, and a handle inside an xref (here: none loaded).
        Put(id, ""ADSK_DXTRACKING"", new TypedValue(330, door), new TypedValue(330, door), new TypedValue(5, ""1F""));
        DxTableWrapper w = DxTableWrapper.Create(id);
        W(""|read {0} dx {1}"", w != null, DxTableWrapper.IsDxTable(id));
        DataTable tracking = new DataTable();
        tracking.Columns.Add(""AcDxHandleData"");
        tracking.Rows.Add(""1F"");
        w.Template.ExtractSettings.TrackingTable = tracking;
        w.Template = w.Template;
        Put(id, ""ADSK_DXTRACKING"", new TypedValue(1, ""1F""));
        W(""|bad tracking {0}"", DxTableWrapper.Create(id) != null);
        Header(id, ""{other}"");
        W(""|copied dx {0}"", DxTableWrapper.IsDxTable(id));
        W(""|cleared {0} dx {1}"", w.ClearData(), DxTableWrapper.IsDxTable(id));
    }
", "DXTRACK\n", HostRun.Drawing("plan.dwg", Doors));

            // Records written as in DXTRACK give a wrapper, and the table counts as a
            // data-extraction table.
            Assert.Contains("|read True dx True\n", output);
            // A tracking record holding only a string value makes Create return null.
            Assert.Contains("|bad tracking False\n", output);
            // With a fingerprint other than the drawing's, the table no longer counts as a
            // data-extraction table.
            Assert.Contains("|copied dx False\n", output);
            // ClearData reports success and leaves no data-extraction table.
            Assert.Contains("|cleared True dx False\n", output);
        }

        // DXMAKE links a table to doors.dxe and has the notification manager watch the drawing;
        // DXADD sets the drawing's DxEval bits (typed) and adds a door; DXREL stores the link's path
        // relative to the drawing; DXSHOW shows the table.
        private const string Triggers = @"
    [CommandMethod(""DXMAKE"")]
    public static void Make()
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        MakeLinkedTable(doc.Database, Path.Combine(Path.GetDirectoryName(doc.Database.Filename), ""doors.dxe""));
        DxNotificationManager.GetNotificationManager().AddDocument(doc);
    }
    [CommandMethod(""DXADD"")]
    public static void Add()
    {
        Database db = HostApplicationServices.WorkingDatabase;
        db.DxEval = int.Parse(Application.DocumentManager.MdiActiveDocument.Editor.GetString(""DxEval: "").StringResult);
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
            BlockTableRecord ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
            BlockReference door = new BlockReference(new EvnoTec.ZaldeLix.Geometry.Point3d(9, 0, 0), bt[""DOOR""]);
            ms.AppendEntity(door);
            tr.Commit();
        }
    }
    [CommandMethod(""DXREL"")]
    public static void Rel()
    {
        Database db = HostApplicationServices.WorkingDatabase;
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            DBDictionary links = (DBDictionary)tr.GetObject(((DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead)).GetAt(""ACAD_DATALINK""), OpenMode.ForRead);
            ((DataLink)tr.GetObject(links.GetAt(""Doors""), OpenMode.ForWrite)).RepathSourceFiles("""", PathOption.eAlwaysStorePath);
            tr.Commit();
        }
    }
    [CommandMethod(""DXSHOW"")]
    public static void Show() { W(""|table {0}"", Rows(ObjectId.Null)); }
    [CommandMethod(""DXPUB"")]
    public static void Pub()
    {
        string dwg = HostApplicationServices.WorkingDatabase.Filename, dsd = Path.ChangeExtension(dwg, "".dsd"");
        File.WriteAllText(dsd, ""[DWF6Sheet:S1]\nDWG="" + dwg + ""\nLayout=Model\n[Target]\nType=0\nOUT="" + Path.GetDirectoryName(dwg) + ""\n"");
        Application.Publisher.PublishDsd(dsd, null);
    }
";

        [Fact]
        public void SavingUpdatesOutdatedTablesOrAsksPerTheDrawingsDxEvalBits()
        {
            string drawing = HostRun.Drawing("plan.dwg", Doors);
            // Each DXADD reads its DxEval from the next line and adds a door without a WIDTH
            // attribute. With 32, QSAVE updates without asking. With 2, QSAVE asks, and the
            // following line, Skip or Update, is the answer.
            string output = Run(Triggers, "DXMAKE\nDXSHOW\nDXADD\n32\nQSAVE\nDXSHOW\nDXADD\n2\nQSAVE\nSkip\nDXSHOW\nDXADD\n2\nQSAVE\nUpdate\nDXSHOW\n", drawing);

            // The door added has no attribute: an empty width. Auto update on save (32) takes the
            // first; with Save (2) the dialog asks: Skip leaves the table, Update refreshes it.
            Assert.Contains("|table Count,WIDTH;2,800\n", output);
            // The table shown right after the auto-updating save already has the new door's row:
            // count 1 with an empty width.
            Assert.Contains("|table Count,WIDTH;1,;2,800\n\nCommand: DXADD", output);
            Assert.Contains("A data extraction table is out of date: doors.dxe", output);
            // The answer typed at the button prompt is Skip.
            Assert.Contains("Choose a button <1001>: Skip\n", output);
            // After Skip the table is unchanged, although a second door without a width now
            // exists.
            Assert.Contains("|table Count,WIDTH;1,;2,800\n\nCommand: DXADD\nDxEval: 2\n\nCommand: QSAVE", output);
            // Update brings in all three doors without a width, counted as 3 next to the two doors
            // of width 800.
            Assert.EndsWith("|table Count,WIDTH;2,800;3,\n\nCommand: \n", output);
        }

        // Plot and publish update the open drawing's table before its sheet is plotted; open asks
        // (the open bit has no auto update), also through a link stored relative to the drawing's
        // folder; eTransmit updates the transmitted copy only.
        [Theory]
        [InlineData(64, "PLOT\n\n")]
        [InlineData(128, "DXPUB\n")]
        [InlineData(1, "QSAVE\nCLOSE\nOPEN {dir}/plan.dwg\nUpdate\n")]
        [InlineData(1, "DXREL\nQSAVE\nCLOSE\nOPEN {dir}/plan.dwg\nUpdate\n")]
        [InlineData(256, "QSAVE\nETRANSMIT {dir}/out\nDXSHOW\nOPEN {dir}/out/plan.dwg\n")]
        public void PlotPublishOpenAndETransmitUpdateOutdatedTablesPerTheDrawingsDxEvalBits(int dxEval, string trigger)
        {
            string drawing = HostRun.Drawing("plan.dwg", Doors);
            // {dir} becomes the drawing's folder. The script makes the linked table, adds one door
            // under the given DxEval, shows the table, runs the trigger and shows the table again.
            string output = Run(Triggers, "DXMAKE\nDXADD\n" + dxEval + "\nDXSHOW\n" + trigger.Replace("{dir}", Path.GetDirectoryName(drawing)) + "DXSHOW\n", drawing);

            // Every DXSHOW but the last shows the table as it was.
            Assert.Equal(trigger.Split(new[] { "DXSHOW" }, StringSplitOptions.None).Length, output.Split(new[] { "|table Count,WIDTH;2,800\n" }, StringSplitOptions.None).Length - 1);
            // The last DXSHOW shows the added door as count 1 with an empty width. For eTransmit
            // that is the transmitted copy opened last, while the DXSHOW inside the trigger still
            // shows the original unchanged.
            Assert.EndsWith("|table Count,WIDTH;1,;2,800\n\nCommand: \n", output);
        }
    }
}
