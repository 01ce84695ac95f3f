/*
 * Exercises the layer's tool-palette wrappers from inside a plug-in command. Catalogs writes a
 * fixed set of catalog files into the folder of a fresh drawing path and returns that folder. Run
 * compiles a body as the TP command, sets ZALDELIX_TOOLPALETTEPATH to the folder only for the host
 * run, and returns the captured output. Each test then looks for one run of the messages that W
 * writes, each prefixed with |. The assertions therefore fix both the values and the order in
 * which the body prints them.
 */
using System;
using System.IO;
using Xunit;

namespace ZaldeLix.Tests
{
    /// <summary>
    /// Tool palettes: a plug-in's command drives the layer's ToolPalette wrappers over the host's
    /// tool-catalog engine, whose catalog path (ZALDELIX_TOOLPALETTEPATH) is a fresh folder of
    /// catalog files for each test.
    /// </summary>
    public class ToolPaletteTests
    {
        /// <summary>
        /// Base64 data written out as images/draw.png, the file that the Draw palette's Image
        /// element names.
        /// </summary>
        private const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==";
        /// <summary>
        /// Fixed IDs so the XML and the expectations agree: ShapesId ties Circle to its shape
        /// package, StockId ties Line to the stock tool, and SquareId marks the package's first
        /// shape.
        /// </summary>
        private const string ShapesId = "{5A000000-0000-0000-0000-000000000001}";
        private const string SquareId = "{5A000000-0000-0000-0000-000000000002}";
        private const string StockId = "{5A000000-0000-0000-0000-000000000003}";

        /// <summary>
        /// A catalog path: the catalog "My Tools" (a palette "Draw" with tools, and a palette linked
        /// from Palettes/Linked.ztc), a stock tool catalog, the shape catalog, and a scheme "Custom".
        /// </summary>
        private static string Catalogs(params string[] extraFiles)
        {
            // Only the folder of the path HostRun.Drawing returns is kept, and it serves as the
            // catalog root for this test.
            string root = Path.GetDirectoryName(HostRun.Drawing("x.dwg"));
            // Single quotes keep the XML readable in C#, and Write turns them into double quotes.
            // The third tool's SourceUrl file carries a different name and description, which the
            // refresh checks rely on. The Linked palette has no children of its own here; its Arc
            // tool lives only in the linked file.
            Write(root, "Tools.ztc", @"<Catalog ID='{5A000000-0000-0000-0000-0000000000A0}' Name='My Tools' Description='Everyday tools' ToolTip='Tip' Keywords='draw edit' Url='http://example.com/tools'>
  <Publisher Name='EvnoTec' Country='Germany' Url='http://example.com/' />
  <ParentDocument Name='Manual' />
  <HelpInfo File='tools.chm' Command='HELP' Data='topic-1' />
  <Palette Name='Draw'>
    <Image File='images/draw.png' />
    <Tool Name='Line' ToolType='Text' StockTool='" + StockId + @"' />
    <Tool Name='Circle' Flyout='true' ToolType='Flyout' ShapePackage='" + ShapesId + @"' />
    <Tool Name='Old name' SourceUrl='Sources/fresh.ztc' />
  </Palette>
  <Palette ID='{5A000000-0000-0000-0000-0000000000A1}' Name='Linked' Link='Palettes/Linked.ztc' />
</Catalog>");
            Write(root, "Palettes/Linked.ztc", "<Palette Name='Linked'><Tool Name='Arc' /></Palette>");
            Write(root, "Sources/fresh.ztc", "<Tool Name='Fresh name' Description='From the source' />");
            // The stock tool carries a Data block with a Color element. The tests expect
            // CreateTool(true) to copy that block and CreateTool(false) to leave it out.
            Write(root, "StockTools/Stock.ztc", "<Catalog Name='Stock'><StockTool ID='" + StockId + "' Name='Generic' Description='Any tool' ModuleFileName='generic.dll' ModuleInstallUrl='http://example.com/generic' ModuleInstallArguments='/quiet'><Data><Color>red</Color></Data></StockTool></Catalog>");
            // Square is child 0 of the package and so the default current shape; Hexagon is child
            // 1.
            Write(root, "Shapes/ShapeCatalog.ztc", "<Catalog Name='Shapes'><Package ID='" + ShapesId + "' Name='Polygons'><Tool ID='" + SquareId + "' Name='Square' /><Tool Name='Hexagon' /></Package></Catalog>");
            // The tests expect this folder under Schemes to appear as a second scheme, named
            // Custom, beside the default one.
            Write(root, "Schemes/Custom/Custom.ztc", "<Catalog Name='Custom tools'><Tool Name='Special' /></Catalog>");
            // This runs after the Write calls, which have already created the images folder.
            File.WriteAllBytes(Path.Combine(root, "images", "draw.png"), Convert.FromBase64String(Png));
            // extraFiles must come in path and content pairs. For example, Catalogs("Broken.ztc",
            // "<Catalog Name='Broken'>") adds one file at the root.
            for (int i = 0; i < extraFiles.Length; i += 2)
            {
                Write(root, extraFiles[i], extraFiles[i + 1]);
            }
            return root;
        }

        /// <summary>
        /// Creates the file's folder first, so nested paths such as Schemes/Custom/Custom.ztc work,
        /// and also creates images for the PNG. Every single quote becomes a double quote, so
        /// content cannot hold a literal apostrophe.
        /// </summary>
        private static void Write(string root, string file, string xml)
        {
            string path = Path.Combine(root, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            Directory.CreateDirectory(Path.Combine(root, "images"));
            File.WriteAllText(path, xml.Replace('\'', '"'));
        }

        /// <summary>
        /// Runs the body as the command TP of a plug-in, with W(x) writing "|x" on the command line.
        /// </summary>
        private static string Run(string root, string body)
        {
            // The body is pasted into the command method, where m is already bound to the manager,
            // so a body can use m and W directly.
            string plugin = HostRun.Plugin(@"
using System;
using System.Linq;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows.ToolPalette;
public static class Commands
{
    static void W(object text) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(""|"" + text); }

    [CommandMethod(""TP"")]
    public static void Tp()
    {
        ToolPaletteManager m = ToolPaletteManager.Manager;
" + body + @"
    }
}");
            // The earlier value is put back in finally, even when the run throws. A null earlier
            // value removes the variable again.
            string previous = Environment.GetEnvironmentVariable("ZALDELIX_TOOLPALETTEPATH");
            Environment.SetEnvironmentVariable("ZALDELIX_TOOLPALETTEPATH", root);
            try
            {
                return HostRun.Run("NETLOAD " + plugin + "\nTP\n");
            }
            finally
            {
                Environment.SetEnvironmentVariable("ZALDELIX_TOOLPALETTEPATH", previous);
            }
        }

        [Fact]
        public void TheManagerLoadsSavesAndUnloadsTheCatalogsUnderItsPaths()
        {
            string root = Catalogs();
            string output = Run(root, @"
        W(m.CatalogPath); W(m.StockToolCatalogPath); W(m.ShapeCatalogFile);
        W(""before "" + m.Catalogs.Count);
        m.LoadCatalogs();
        W(""loaded "" + m.Catalogs[0].Name + "" "" + m.StockToolCatalogs[0].Name + "" "" + m.Catalogs.Cast<CatalogItem>().Count() + "" "" + m.Schemes.Count);
        m.LoadCatalogs(CatalogTypeFlags.ShapeCatalog, LoadFlags.LoadLinks);
        W(""shapes "" + m.ShapeCatalog.Name);
        CatalogItem draw = m.Catalogs[0].GetChild(0);
        draw.DeleteChild(draw.GetChild(0));
        m.Catalogs[0].GetChild(1).DeleteChild(m.Catalogs[0].GetChild(1).GetChild(0));
        m.SaveCatalogs(CatalogTypeFlags.Catalog, SaveFlags.SaveLinksAsLinks);
        m.UnloadCatalogs();
        W(""unloaded "" + m.Catalogs.Count + "" "" + m.StockToolCatalogs.Count);
        m.LoadCatalogs(CatalogTypeFlags.Catalog, LoadFlags.LoadLinks);
        W(""reloaded "" + m.Catalogs[0].GetChild(0).ChildCount + "" "" + m.Catalogs[0].GetChild(1).ChildCount + "" "" + m.StockToolCatalogs.Count);");

            // CatalogPath is the root itself, stock tools live in StockTools, and the shape
            // catalog is a fixed file under Shapes. Before any load the catalog list is empty.
            Assert.Contains("|" + root + "|" + Path.Combine(root, "StockTools") + "|" + Path.Combine(root, "Shapes", "ShapeCatalog.ztc") + "|before 0", output);
            // Trace: the first load enumerates one catalog and two schemes. The body deletes Line
            // from Draw and Arc from Linked, saves, unloads, and reloads only the Catalog type.
            // Draw then has 3 - 1 = 2 tools and Linked has none. Stock catalogs stay at 0 because
            // they were not reloaded.
            Assert.Contains("|loaded My Tools Stock 1 2|shapes Shapes|unloaded 0 0|reloaded 2 0 0", output);
            // The saved Tools.ztc must still point at the linked file instead of copying its
            // palette inline.
            Assert.Contains("Link=\"Palettes/Linked.ztc\"", File.ReadAllText(Path.Combine(root, "Tools.ztc")));
        }

        [Fact]
        public void SchemesAreFoundByNameAndGiveTheirCatalogSets()
        {
            string root = Catalogs();
            string output = Run(root, @"
        SchemeCollection schemes = m.Schemes;
        foreach (Scheme s in schemes) W(""scheme "" + s.Name);
        Scheme custom = schemes.Find(""Custom"");
        CatalogSet set = custom.GetCatalogSet(CatalogTypeFlags.Catalog);
        custom.LoadCatalogs();
        W(""custom "" + (set.CatalogPath == System.IO.Path.Combine(m.CatalogPath, ""Schemes"", ""Custom"")) + "" "" + set.Catalogs[0].Name + "" "" + set.Scheme.Name + "" "" + set.Catalogs[0].GetChild(0).Scheme.Name + "" "" + m.Catalogs.Count);
        set.UnloadCatalogs();
        W(""set unloaded "" + set.Catalogs.Count);
        schemes.Remove(""Custom"");
        W(""removed "" + schemes.Count + "" "" + (schemes.Find(""Custom"") == null) + "" "" + schemes[0].Name);
        try { schemes.Remove(schemes[0]); } catch (EvnoTec.ZaldeLix.Runtime.Exception) { W(""the default scheme stays""); }");

            // ZCAD, the default scheme, is listed first. Custom's catalog set points at
            // Schemes/Custom, and its items report the Custom scheme. The manager's own Catalogs
            // stays at 0 because m.LoadCatalogs was never called. After removing Custom by name
            // one scheme is left, and removing the default throws.
            Assert.Contains("|scheme ZCAD|scheme Custom|custom True Custom tools Custom Custom 0|set unloaded 0|removed 1 True ZCAD|the default scheme stays", output);
        }

        [Fact]
        public void TheCatalogTreeGivesTypedItemsWithTheirTextsAndIsEdited()
        {
            string root = Catalogs();
            string output = Run(root, @"
        m.LoadCatalogs(CatalogTypeFlags.Catalog, LoadFlags.LoadImages);
        Catalog cat = (Catalog)m.Catalogs[0];
        Palette draw = (Palette)cat.GetChild(0);
        Tool line = (Tool)draw.GetChild(0);
        W(string.Join("","", cat.Name, cat.Description, cat.ToolTipText, cat.Keywords, cat.Url, cat.PublisherName, cat.PublisherCountry, cat.PublisherUrl, cat.ParentDocumentName, cat.HelpInfoFile, cat.HelpInfoCommand, cat.HelpInfoData));
        W(""tree "" + draw.ChildCount + "" "" + cat.GetChildCountFor(CatalogItemType.ItemPalette) + "" "" + line.Parent.Name + "" "" + line.Root.Name + "" "" + cat.IsRoot + "" "" + line.HasChildren);
        try { draw.GetChild(draw.ChildCount); } catch (ArgumentOutOfRangeException) { W(""out of range""); }
        draw.DetachChild(line);
        W(""detached "" + draw.ChildCount + "" "" + line.IsRoot + "" insert "" + draw.InsertChild(0, line) + "" "" + draw.GetChild(0).Name + "" twice "" + draw.AddChild(line));
        Guid id = line.ID;
        line.AssignNewId(false);
        W(""new id "" + (line.ID != id) + "" "" + line.GetXml(SaveFlags.SaveLinksAsLinks).StartsWith(""<Tool ID=\""{"" + line.ID + ""}\"" Name=\""Line\"""", StringComparison.OrdinalIgnoreCase));
        Palette linked = (Palette)cat.GetChild(1);
        W(""link "" + linked.IsLink + "" "" + linked.IsLinkLoaded + "" "" + linked.ChildCount + "" "" + System.IO.Path.GetFileName(linked.LinkFilePath));
        linked.LoadLink();
        W(""link loaded "" + linked.IsLinkLoaded + "" "" + linked.GetChild(0).Name);
        Tool old = (Tool)draw.GetChild(2);
        W(""refresh "" + old.CanRefresh + "" "" + old.Name);
        old.Refresh = true;
        W(""refreshed "" + old.Refresh + "" "" + old.Name + "" "" + old.Description);
        draw.DetachChild(line);
        cat.AccessRight = AccessRight.Read;
        W(""read only "" + draw.IsReadOnly + "" "" + draw.AddChild(line));
        try { draw.DeleteChild(old); } catch (EvnoTec.ZaldeLix.Runtime.Exception) { W(""refused""); }");

            // Each text comes from an attribute or child element of the root Catalog in Tools.ztc,
            // in the order they are joined.
            Assert.Contains("|My Tools,Everyday tools,Tip,draw edit,http://example.com/tools,EvnoTec,Germany,http://example.com/,Manual,tools.chm,HELP,topic-1", output);
            // Trace: Draw has 3 tools and the catalog 2 palettes, and GetChild(ChildCount) is one
            // past the end. Detaching Line leaves 2 tools and makes Line a root. InsertChild at 0
            // returns 0, and adding Line while it is already present returns -1. After AssignNewId
            // the XML starts with the new ID in braces, compared ignoring case.
            Assert.Contains("|tree 3 2 Draw My Tools True False|out of range|detached 2 True insert 0 Line twice -1|new id True True", output);
            // Loaded with LoadImages only, the linked palette starts unloaded with 0 children
            // until LoadLink reads Arc from its file. Setting Refresh pulls the name and
            // description from the SourceUrl file. With read access on the catalog, Draw is
            // read-only: AddChild returns -1 and DeleteChild throws.
            Assert.Contains("|link True False 0 Linked.ztc|link loaded True Arc|refresh True Old name|refreshed True Fresh name From the source|read only True -1|refused", output);
        }

        [Fact]
        public void AnItemsImagesAreListedLoadedAddedAndAConvertedOneIsSavedToAFileOfItsOwn()
        {
            string root = Catalogs();
            string output = Run(root, @"
        m.LoadCatalogs();
        CatalogItem draw = m.Catalogs[0].GetChild(0);
        ImageList images = draw.ImageList;
        EvnoTec.ZaldeLix.Windows.ToolPalette.Image image = images.GetImage(0, true);
        W(""images "" + images.Count + "" "" + System.IO.Path.GetFileName(draw.GetImageFilePath(0)) + "" "" + image.Type + "" "" + image.IsLoaded);
        images.LoadImageW(0, false);
        W(""loaded "" + image.IsLoaded + "" added "" + images.Add(image, true) + "" "" + images.Count);
        image.ConvertTo(ImageType.Bitmap, false);
        m.SaveCatalogs(CatalogTypeFlags.Catalog, SaveFlags.SaveImages);
        W(""converted "" + image.Type + "" "" + draw.GetImageFilePath(0).Replace(m.CatalogPath, """"));
        images.Delete(0);
        try { images.GetImage(1, false); } catch (ArgumentOutOfRangeException) { W(""out of range "" + images.Count); }");

            // Draw lists one PNG image, which is not loaded until LoadImageW. Add returns the new
            // index 1, so the count becomes 2. After converting to Bitmap and saving with
            // SaveImages, the image path lies under Images in the catalog path. Only the -0.bmp
            // ending of that name is checked.
            Assert.Contains("|images 1 draw.png Png False|loaded True added 1 2|converted Bitmap /Images/", output);
            // Deleting index 0 leaves one image, so index 1 is out of range.
            Assert.Contains("-0.bmp|out of range 1", output);
            // Exactly one converted bitmap file is written to disk.
            Assert.Single(Directory.GetFiles(Path.Combine(root, "Images"), "*-0.bmp"));
        }

        [Fact]
        public void StockToolsMakeToolsAndFlyoutsShowTheirShapes()
        {
            string root = Catalogs();
            string output = Run(root, @"
        m.LoadCatalogs();
        m.LoadCatalogs(CatalogTypeFlags.ShapeCatalog, LoadFlags.LoadLinks);
        StockTool stock = (StockTool)m.StockToolCatalogs[0].GetChild(0);
        W(""stock "" + stock.Name + "" "" + stock.ModuleFileName + "" "" + stock.ModuleInstallUrl + "" "" + stock.ModuleInstallArguments);
        Tool made = stock.CreateTool(true);
        Tool bare = stock.CreateTool(false);
        W(""made "" + made.Name + "" "" + made.IsRoot + "" "" + (made.ID != stock.ID) + "" "" + made.GetXml(SaveFlags.SaveLinksAsLinks).Contains(""<Color>red</Color>"") + "" "" + bare.GetXml(SaveFlags.SaveLinksAsLinks).Contains(""<Color>""));
        Palette draw = (Palette)m.Catalogs[0].GetChild(0);
        Tool line = (Tool)draw.GetChild(0);
        W(""added "" + draw.AddChild(made) + "" "" + line.ToolType + "" "" + (line.StockTool.ID == stock.ID) + "" "" + line.StockToolFileUrl.LocalPath.EndsWith(""StockTools/Stock.ztc""));
        Tool circle = (Tool)draw.GetChild(1);
        W(""flyout "" + circle.IsFlyoutEnabled + "" "" + circle.ToolType + "" "" + circle.ShapePackage.Name + "" "" + circle.CurrentShape.Name);
        circle.CurrentShape = (Tool)circle.ShapePackage.GetChild(1);
        W(""current "" + circle.CurrentShape.Name + "" "" + (circle.CurrentShapeGuid == circle.ShapePackage.GetChild(1).ID) + "" "" + (line.CurrentShapeGuid == Guid.Empty));
        try { circle.CurrentShape = line; } catch (EvnoTec.ZaldeLix.Runtime.Exception) { W(""not a shape""); }
        circle.EnableFlyout(false);
        W(""enabled "" + circle.IsFlyoutEnabled);");

            // Each CreateTool call gives a new root Tool, named after the stock tool, with an ID
            // of its own. Only the tool made with true carries the Color data.
            Assert.Contains("|stock Generic generic.dll http://example.com/generic /quiet|made Generic True True True False", output);
            // Appended after Draw's three tools, made lands at index 3. Line finds its stock tool
            // through StockTools/Stock.ztc. Circle's current shape starts as Square and can be set
            // to Hexagon, but a tool outside the package is refused. Line has no shape, so its
            // GUID is Guid.Empty.
            Assert.Contains("|added 3 Text True True|flyout True Flyout Polygons Square|current Hexagon True True|not a shape|enabled False", output);
        }

        [Fact]
        public void TheHostRaisesTheToolReactorEventsWhenItRunsATool()
        {
            string root = Catalogs();
            string output = Run(root, @"
        ToolReactorManager r = ToolReactorManager.Instance();
        r.Pick += (info, keys, operation, index) => W(""pick "" + ((ToolItemInfo)info).Name + "" "" + keys + "" "" + operation + "" "" + index);
        r.Drag += (info, keys, operation) => W(""drag "" + ((ToolItemInfo)info).Name + "" "" + operation);
        r.DropPoint += point => W(""drop "" + point.X + "","" + point.Y);
        m.LoadCatalogs();
        CatalogItem draw = m.Catalogs[0].GetChild(0);
        Guid line = draw.GetChild(0).ID;
        r.invokeToolPick(line, 4);
        r.invokeToolContextMenu(line, 2);
        r.invokeToolDrag(line, 0, new Point3d(1, 2, 0));
        try { r.invokeToolPick(draw.ID, 0); } catch (EvnoTec.ZaldeLix.Runtime.Exception) { W(""not a tool""); }");

            // invokeToolPick with 4 reports keys 4, operation Pick and index -1. The context-menu
            // call arrives as a Pick with keys 0, operation ContextMenu and index 2. A drag raises
            // Drag and then DropPoint with X and Y. Passing a palette's ID throws.
            Assert.Contains("|pick Line 4 Pick -1|pick Line 0 ContextMenu 2|drag Line Drag|drop 1,2|not a tool", output);
        }

        [Fact]
        public void ACatalogFileThatDoesNotParseFailsTheLoadAndTheOthersStillLoad()
        {
            // The root element is never closed, so this file cannot be parsed as XML.
            string root = Catalogs("Broken.ztc", "<Catalog Name='Broken'>");
            string output = Run(root, @"
        try { m.LoadCatalogs(CatalogTypeFlags.Catalog, LoadFlags.LoadLinks); } catch (EvnoTec.ZaldeLix.Runtime.Exception) { W(""load failed""); }
        W(""loaded "" + m.Catalogs.Count + "" "" + m.Catalogs[0].Name);");

            // The load throws, yet the readable Tools.ztc stays loaded as the one catalog.
            Assert.Contains("|load failed|loaded 1 My Tools", output);
        }
    }
}
