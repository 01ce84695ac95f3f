/*
 * Each test compiles a plugin with the shared Out helper, then uses host script commands to fire
 * the layer's callbacks. IFCNODE reports IFC tree node changes, DROPFILE drops a drawing on the
 * main window, and a CLAYER change reaches the ribbon bindings. The assertions match bar-prefixed
 * fragments written by the plugin's commands and handlers.
 */
using System.IO;
using Xunit;

namespace ZaldeLix.Tests
{
    /// <summary>
    /// The layer's native-side callbacks (src/Module1*.cs) that the host calls where the CAD would.
    /// </summary>
    public class Module1Tests
    {
        /// <summary>
        /// Extra using directives are prepended before this text, because they must precede the Out
        /// class declaration.
        /// </summary>
        private const string Usings = @"
using System;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Runtime;
public static class Out
{
    public static void W(string text) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(text); }
}
";

        [Fact]
        public void IfcTreeNodesTheHostReportsBecomeModificationRecordsOfTheStartedDocumentOnly()
        {
            string plugin = HostRun.Plugin("using EvnoTec.ZaldeLix.Internal.IFC;" + Usings + @"
public static class Commands
{
    [CommandMethod(""IFCSTART"")]
    public static void Start()
    {
        Document doc = Application.DocumentManager.MdiActiveDocument;
        IFCServices.Initialize();
        IFCServices.AddDocument(doc, doc.Database.UnmanagedObject);
        IFCServices.ModificationRecordsCollected += (s, e) =>
        {
            foreach (IFCModificationRecord r in e.Records)
                Out.W(""|"" + r.Action + "" "" + r.Handle + "" "" + r.ParentHandle + "" "" + r.Name + "" "" + r.IsAdded + "" "" + r.IsVisible);
        };
    }

    [CommandMethod(""IFCCOUNT"")]
    public static void Count()
    {
        Out.W(""|count "" + IFCServices.GetDocData(Application.DocumentManager.MdiActiveDocument).GetModificationRecordsNum());
    }
}");
            // Script trace: IFCNODE with Add, handle 2A, parent 1F, name Wall and flag 1 records
            // an addition. IFCNODE R with flag 0 records a removal, and IFCCOUNT then reports 2.
            // NEW with an empty answer opens a second document, whose IFCNODE A was never
            // registered through AddDocument.
            string output = HostRun.Run("NETLOAD " + plugin + "\nIFCSTART\nIFCNODE\nAdd\n2A\n1F\nWall\n1\nIFCNODE R\n2A\n1F\nWall\n0\nIFCCOUNT\nNEW\n\nIFCNODE A\n3B\n1F\nSlab\n1\n");

            // The trailing flag shows up as both IsAdded and IsVisible: True True for the
            // addition, False False for the removal.
            Assert.Contains("|Add 2A 1F Wall True True", output);
            Assert.Contains("|Remove 2A 1F Wall False False", output);
            Assert.Contains("|count 2", output);
            // No 3B record appears because only the document passed to AddDocument at IFCSTART
            // collects modification records.
            Assert.DoesNotContain("|Add 3B", output);
        }

        [Fact]
        public void ADrawingDroppedOnTheMainWindowOpensThroughTheDocumentManager()
        {
            string drawing = HostRun.Drawing("dropped.dwg");
            string plugin = HostRun.Plugin(Usings + @"
public static class Commands
{
    [CommandMethod(""WATCHOPEN"")]
    public static void Watch()
    {
        Application.DocumentManager.DocumentCreated += (s, e) => Out.W(""|created "" + System.IO.Path.GetFileName(e.Document.Name));
    }
}");
            // The DocumentCreated handler is hooked before DROPFILE, so it prints the file name of
            // the document the drop opens.
            string output = HostRun.Run("NETLOAD " + plugin + "\nWATCHOPEN\nDROPFILE " + drawing + "\n");

            Assert.Contains("|created dropped.dwg", output);
        }

        [Fact]
        public void TheRibbonHearsTheCurrentLayer()
        {
            string plugin = HostRun.Plugin("using EvnoTec.ZaldeLix.Windows.Data; using EvnoTec.ZaldeLix.DatabaseServices;" + Usings + @"
public static class Commands
{
    [CommandMethod(""WATCHLAYER"")]
    public static void Watch()
    {
        Application.UIBindings.BindingInfo.CommonProperty.PropertyChanged += (s, e) => Out.W(""|layers "" + e.PropertyName);
        Out.W(""|combo "" + ((NewDataItem)Application.UIBindings.Collections.Layers.CurrentItem).Name);
        Application.SetSystemVariable(""CLAYER"", ""Walls"");
        Database db = Application.DocumentManager.MdiActiveDocument.Database;
        using (Transaction tr = db.TransactionManager.StartTransaction())
            Out.W(""|clayer "" + ((LayerTableRecord)tr.GetObject(db.Clayer, OpenMode.ForRead)).Name);
        Out.W(""|combo "" + ((NewDataItem)Application.UIBindings.Collections.Layers.CurrentItem).Name);
    }
}", "System.Core.dll");
            // The drawing is built from a small XML description that adds a Walls layer, so CLAYER
            // can be set to it. The current layer starts as 0.
            string output = HostRun.Run("NETLOAD " + plugin + "\nWATCHLAYER\n", HostRun.Drawing("layers.dwg", "<drawing><layer name=\"Walls\"/></drawing>"));

            // Ordered trace: the combo first shows 0, and setting CLAYER raises PropertyChanged
            // named Layers. The database's Clayer then resolves to Walls, and the layers
            // collection's CurrentItem follows it.
            Assert.Contains("|combo 0|layers Layers|clayer Walls|combo Walls", output);
        }
    }
}
