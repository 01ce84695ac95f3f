using System.IO;
using Xunit;

namespace ZaldeLix.Tests
{
    public class DocumentTests
    {
        private static string Quote(string path)
        {
            return "@\"" + path.Replace("\"", "\"\"") + "\"";
        }

        [Fact]
        public void DocumentsAreAddedActivatedEnumeratedAndCopied()
        {
            string drawing = HostRun.Drawing("opened.dwg");
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public static class Commands
{
    static string N(Document d) { return System.IO.Path.GetFileName(d.Name); }

    [CommandMethod(""DOCS"")]
    public static void Docs()
    {
        DocumentCollection docs = Application.DocumentManager;
        Document first = docs.MdiActiveDocument;
        Document added = docs.Add(null);
        added.BeginDwgOpen += (s, e) => Out.W(""begin open "" + System.IO.Path.GetFileName(e.FileName));
        added.EndDwgOpen += (s, e) => Out.W(""end open "" + System.IO.Path.GetFileName(e.FileName));
        Document opened = DocumentCollectionExtension.Open(docs, " + Quote(drawing) + @", false);
        Out.W(""recent "" + Application.RecentDocuments.Count);
        Out.W(""added "" + N(added) + "" "" + added.IsNamedDrawing + "" opened "" + N(opened) + "" "" + opened.IsNamedDrawing + "" count "" + docs.Count);
        docs.DocumentToBeDeactivated += (s, e) => Out.W(""to be deactivated "" + N(e.Document));
        docs.DocumentToBeActivated += (s, e) => Out.W(""to be activated "" + N(e.Document));
        docs.DocumentActivated += (s, e) => Out.W(""activated "" + N(e.Document));
        docs.DocumentBecameCurrent += (s, e) => Out.W(""became current "" + N(e.Document));
        docs.DocumentActivationChanged += (s, e) => Out.W(""activation enabled "" + e.NewValue);
        docs.MdiActiveDocument = first;
        Document[] all = new Document[4];
        docs.CopyTo(all, 1);
        Out.W(""copied "" + (all[0] == null) + "" "" + N(all[1]) + "" "" + N(all[2]) + "" "" + N(all[3]));
        foreach (Document d in docs) Out.W(""doc "" + N(d));
        docs.DocumentActivationEnabled = false;
        try { docs.MdiActiveDocument = added; }
        catch (EvnoTec.ZaldeLix.Runtime.Exception e) { Out.W(""not activated "" + e.ErrorStatus + "" "" + N(docs.MdiActiveDocument)); }
        docs.DocumentActivationEnabled = true;
        try { docs.Add(""no-such-template.dwt""); }
        catch (EvnoTec.ZaldeLix.Runtime.Exception e) { Out.W(""no template "" + e.ErrorStatus + "" "" + docs.Count); }
        try { docs.CopyTo(new Document[3], 1); }
        catch (ArgumentOutOfRangeException) { Out.W(""too small""); }
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nDOCS\n");

            Assert.Contains("|begin open opened.dwg|end open opened.dwg|recent 1|added Drawing2.dwg False opened opened.dwg True count 3", output);
            Assert.Contains("|to be deactivated opened.dwg|to be activated Drawing1.dwg|activated Drawing1.dwg|became current Drawing1.dwg", output);
            Assert.Contains("|copied True Drawing1.dwg Drawing2.dwg opened.dwg|doc Drawing1.dwg|doc Drawing2.dwg|doc opened.dwg", output);
            Assert.Contains("|activation enabled False|not activated InvalidInput Drawing1.dwg|activation enabled True", output);
            Assert.Contains("|no template FileNotFound 3|too small", output);
        }

        [Fact]
        public void RecentDocumentsAreListedMostRecentFirstAndTellOfPinningAndClosing()
        {
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public static class Commands
{
    static string N(RecentDocument d) { return System.IO.Path.GetFileName(d.Path) + "" pinned "" + d.IsPinned; }

    [CommandMethod(""RECENT"")]
    public static void Recent()
    {
        RecentDocumentCollection recent = Application.RecentDocuments;
        recent.DocumentPinStateChanged += (s, e) => Out.W(""pin changed "" + N(e.RecentDocument));
        recent.DocumentClosed += (s, e) => Out.W(""closed "" + N(e.RecentDocument) + "" open by '"" + e.RecentDocument.CurrentlyOpenBy + ""'"");
        foreach (RecentDocument d in recent)
        {
            Out.W(""recent "" + N(d));
            d.IsPinned = true;
        }
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nRECENT\nCLOSE\n", HostRun.Drawing("a.dwg"), HostRun.Drawing("b.dwg"));

            Assert.Contains("|recent b.dwg pinned False|pin changed b.dwg pinned True|recent a.dwg pinned False|pin changed a.dwg pinned True", output);
            Assert.Contains("|closed b.dwg pinned True open by ''", output);
        }

        [Fact]
        public void ADocumentKeepsItsWrapperUserDataDatabaseAndNestedTransactions()
        {
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public static class Commands
{
    [CommandMethod(""FIRST"")]
    public static void First()
    {
        Document d = Application.DocumentManager.MdiActiveDocument;
        d.UserData[""key""] = 42;
        d.PushDbmod();
        Application.SetSystemVariable(""DBMOD"", 5);
        d.PopDbmod();
        Out.W(""dbmod "" + Application.GetSystemVariable(""DBMOD""));
    }

    [CommandMethod(""SECOND"")]
    public static void Second()
    {
        Document d = Application.DocumentManager.MdiActiveDocument;
        Out.W(""user data "" + d.UserData[""key""] + "" editor "" + (d.Editor == Application.DocumentManager.MdiActiveDocument.Editor) + "" database "" + (d.Database != null && d.Database == d.Database));
        EvnoTec.ZaldeLix.DatabaseServices.Transaction outer = d.TransactionManager.StartTransaction();
        EvnoTec.ZaldeLix.DatabaseServices.Transaction inner = d.TransactionManager.StartTransaction();
        Out.W(""owner "" + outer.TransactionManager.GetType().FullName + "" active "" + d.TransactionManager.NumberOfActiveTransactions);
        try { outer.Commit(); }
        catch (EvnoTec.ZaldeLix.Runtime.Exception e) { Out.W(""outer first "" + e.ErrorStatus); }
        inner.Commit();
        outer.Dispose();
        Out.W(""active "" + d.TransactionManager.NumberOfActiveTransactions);
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nFIRST\nSECOND\n");

            Assert.Contains("|dbmod 0", output);
            Assert.Contains("|user data 42 editor True database True|owner EvnoTec.ZaldeLix.ApplicationServices.TransactionManager active 2|outer first InvalidInput|active 0", output);
        }

        [Fact]
        public void LocksNestAndRaiseTheLockModeEventsAndAVetoedLockFails()
        {
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public static class Commands
{
    static bool s_veto;

    [CommandMethod(""LOCKS"")]
    public static void Locks()
    {
        DocumentCollection docs = Application.DocumentManager;
        Document d = docs.MdiActiveDocument;
        docs.DocumentLockModeWillChange += (s, e) => Out.W(""will change "" + e.MyCurrentMode + ""->"" + e.MyNewMode);
        docs.DocumentLockModeChanged += (s, e) => { Out.W(""changed "" + e.CurrentMode); if (s_veto) e.Veto(); };
        docs.DocumentLockModeChangeVetoed += (s, e) => Out.W(""vetoed "" + System.IO.Path.GetFileName(e.Document.Name));
        using (DocumentLock outer = d.LockDocument())
        {
            using (DocumentLock inner = d.LockDocument())
            {
                Out.W(""mode "" + d.LockMode());
            }
            Out.W(""mode "" + d.LockMode());
        }
        Out.W(""mode "" + d.LockMode());
        s_veto = true;
        try { d.LockDocument(); }
        catch (EvnoTec.ZaldeLix.Runtime.Exception e) { Out.W(""failed "" + e.ErrorStatus + "" mode "" + d.LockMode()); }
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nLOCKS\n");

            Assert.Contains("|will change AutoWrite->Write|changed Write|will change Write->Write|changed Write|mode Write|will change Write->Write|changed Write|mode Write|will change Write->AutoWrite|changed AutoWrite|mode AutoWrite", output);
            Assert.Contains("|will change AutoWrite->Write|changed Write|vetoed Drawing1.dwg|failed LockViolation mode AutoWrite", output);
        }

        [Fact]
        public void AUserCloseCanBeVetoedAndCloseAndSaveWritesTheDrawing()
        {
            string saved = Path.Combine(Path.GetDirectoryName(HostRun.Drawing("x.dwg")), "saved.dwg");
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public static class Commands
{
    static void Veto(object s, DocumentBeginCloseEventArgs e) { Out.W(""begin close""); e.Veto(); }

    [CommandMethod(""WATCH"")]
    public static void Watch()
    {
        Document d = Application.DocumentManager.MdiActiveDocument;
        d.BeginDocumentClose += Veto;
        d.CloseAborted += (s, e) => Out.W(""close aborted"");
        d.CloseWillStart += (s, e) => Out.W(""close will start"");
        Application.DocumentManager.DocumentToBeDestroyed += (s, e) => Out.W(""to be destroyed"");
        Application.DocumentManager.DocumentDestroyed += (s, e) => Out.W(""destroyed "" + System.IO.Path.GetFileName(e.FileName));
    }

    [CommandMethod(""SAVEIT"")]
    public static void SaveIt()
    {
        Document d = Application.DocumentManager.MdiActiveDocument;
        d.BeginDocumentClose -= Veto;
        d.CloseAndSave(" + Quote(saved) + @");
        Out.W(""count "" + Application.DocumentManager.Count);
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nWATCH\nCLOSE\nSAVEIT\n");

            Assert.Contains("|begin close|close aborted", output);
            Assert.Contains("|close will start|to be destroyed|destroyed Drawing1.dwg|count 0", output);
            Assert.True(File.Exists(saved));
        }

        [Fact]
        public void AReadOnlyDrawingIsNotQuickSavedAndADowngradeAsksToSaveItsChanges()
        {
            string drawing = HostRun.Drawing("ro.dwg");
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public static class Commands
{
    [CommandMethod(""DOWN"")]
    public static void Down()
    {
        Application.SetSystemVariable(""DBMOD"", 1);
        Application.DocumentManager.MdiActiveDocument.DowngradeDocOpen(true);
        Out.W(""dbmod "" + Application.GetSystemVariable(""DBMOD""));
        Application.SetSystemVariable(""DBMOD"", 1);
    }

    [CommandMethod(""UP"")]
    public static void Up() { Application.DocumentManager.MdiActiveDocument.UpgradeDocOpen(); }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nDOWN\nY\nQSAVE\n(getvar \"DBMOD\")\nUP\nQSAVE\n(getvar \"DBMOD\")\n", drawing);

            Assert.Contains("Save changes to " + drawing + "? [Yes/No] <Yes>: Y\n|dbmod 0", output);
            Assert.Contains(drawing + " is open read-only: save it under another name (SAVEAS).\nCommand: (getvar \"DBMOD\")\n1", output);
            Assert.Contains("Command: QSAVE\n\nCommand: (getvar \"DBMOD\")\n0", output);
            Assert.NotEqual("<drawing />\n", File.ReadAllText(drawing));
        }

        [Fact]
        public void TypedLispRaisesTheLispEventsAndAnErrorCancelsIt()
        {
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public static class Commands
{
    [CommandMethod(""WATCH"")]
    public static void Watch()
    {
        Document d = Application.DocumentManager.MdiActiveDocument;
        d.LispWillStart += (s, e) => Out.W(""lisp "" + e.FirstLine);
        d.LispEnded += (s, e) => Out.W(""ended "" + Application.GetSystemVariable(""LUPREC""));
        d.LispCancelled += (s, e) => Out.W(""cancelled"");
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nWATCH\n(setvar \"LUPREC\" 6)\n(nosuch 1)\n");

            Assert.Contains("|lisp (setvar \"LUPREC\" 6)6|ended 6", output);
            Assert.Contains("|lisp (nosuch 1); error: no function definition: NOSUCH|cancelled", output);
        }

        [Fact]
        public void ApplicationContextWorkRunsAfterTheCommandAndItsExceptionIsReported()
        {
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public static class Commands
{
    [CommandMethod(""LATER"")]
    public static void Later()
    {
        Application.DocumentManager.MdiActiveDocument.CommandEnded += (s, e) => Out.W(""ended "" + e.GlobalCommandName);
        Application.DocumentManager.ExecuteInApplicationContext(data => Out.W(""app context "" + data + "" quiescent "" + Application.IsQuiescent), ""x"");
        Application.DocumentManager.ExecuteInApplicationContext(data => { throw new InvalidOperationException(""from app context""); }, null);
        Out.W(""queued"");
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nLATER\nLATER\n");

            Assert.Contains("|queued|ended LATER|app context x quiescent True", output);
            Assert.Contains("Unhandled exception: System.InvalidOperationException: from app context", output);
        }

        [Fact]
        public void SettingCtabSwitchesLayoutsAndALockOutsideACommandIsAModelessOperation()
        {
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public static class Commands
{
    [CommandMethod(""LAYOUTS"")]
    public static void Layouts()
    {
        Document d = Application.DocumentManager.MdiActiveDocument;
        d.LayoutSwitching += (s, e) => Out.W(""switching "" + e.OldLayout + ""->"" + e.NewLayout);
        d.LayoutSwitched += (s, e) => Out.W(""switched "" + e.NewLayout);
        d.ModelessOperationWillStart += (s, e) => Out.W(""modeless "" + e.Context);
        d.ModelessOperationEnded += (s, e) => Out.W(""modeless ended"");
        Application.SetSystemVariable(""CTAB"", ""layout1"");
        try { Application.SetSystemVariable(""CTAB"", ""Nope""); }
        catch (EvnoTec.ZaldeLix.Runtime.Exception e) { Out.W(""no layout "" + e.ErrorStatus + "" "" + Application.GetSystemVariable(""CTAB"")); }
        using (d.LockDocument()) { Out.W(""locked in command""); }
        Application.DocumentManager.ExecuteInApplicationContext(data => { using (d.LockDocument()) using (d.LockDocument()) Out.W(""locked""); }, null);
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nLAYOUTS\n");

            Assert.Contains("|switching Model->Layout1|switched Layout1|no layout InvalidInput Layout1|locked in command|modeless |locked|modeless ended", output);
        }

        [Fact]
        public void APerDocumentObjectIsDisposedWithItsDocument()
        {
            string plugin = HostRun.Plugin(ApplicationTests.Usings + @"
[assembly: PerDocumentClass(typeof(PerDocument))]
" + ApplicationTests.Out + @"
public class PerDocument : IDisposable
{
    private readonly string m_name;
    public PerDocument(Document document) { m_name = System.IO.Path.GetFileName(document.Name); Out.W(""created "" + m_name); }
    public void Dispose() { Out.W(""disposed "" + m_name); }
}
public static class Commands
{
    [CommandMethod(""ADDCLOSE"")]
    public static void AddClose() { Application.DocumentManager.Add(null).CloseAndDiscard(); }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nADDCLOSE\n");

            Assert.Contains("|created Drawing1.dwg", output);
            Assert.Contains("|created Drawing2.dwg|disposed Drawing2.dwg", output);
        }
    }
}
