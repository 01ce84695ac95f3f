/*
 * Runs plug-in sources inside the host and checks what they print. The tests cover application
 * events, system variables, quitting, modal and message hooks, the in-place text editor and xref
 * file locks. Each test builds a plug-in from Prelude plus its own source, types a script of
 * commands after NETLOAD and searches the whole output for marked text. Plug-ins print through
 * Out.W, which puts "|" before each message, so an assertion can match a chain of messages as one
 * string.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using Xunit;

namespace ZaldeLix.Tests
{
    public class ApplicationTests
    {
        /// <summary>
        /// The plug-ins' usings and Out.W, which writes on the command line even when no document
        /// is open any more.
        /// </summary>
        internal const string Prelude = Usings + Out;

        /// <summary>
        /// These are the namespaces every plug-in source here needs; CommandTests keeps its own
        /// copy of the same text.
        /// </summary>
        internal const string Usings = @"
using System;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Runtime;
";

        /// <summary>
        /// s_editor is read once, when Out is first used, so the first Out.W must run while a
        /// document is active. After that every message goes to that editor, which is how
        /// Terminate, and commands run after CLOSEALL, can still print.
        /// </summary>
        internal const string Out = @"
public static class Out
{
    private static EvnoTec.ZaldeLix.EditorInput.Editor s_editor = Application.DocumentManager.MdiActiveDocument.Editor;
    public static void W(object text) { s_editor.WriteMessage(""|"" + text); }
}
";

        [Fact]
        public void SystemVariablesAreReadAndSetWithChangingAndChangedUntilTheHandlersAreRemoved()
        {
            // The command subscribes to the changing and changed events and sets LUPREC under its
            // lower-case name. It then unsubscribes and sets the variable again. Last, it reads a
            // name that does not exist to get the error status thrown.
            string plugin = HostRun.Plugin(Prelude + @"
public static class Commands
{
    static void Changing(object s, SystemVariableChangingEventArgs e) { Out.W(""changing "" + e.Name); }
    static void Changed(object s, SystemVariableChangedEventArgs e) { Out.W(""changed "" + e.Name + "" "" + e.Changed); }

    [CommandMethod(""SYSVARS"")]
    public static void SysVars()
    {
        Out.W(""version "" + (Application.Version == typeof(Application).Assembly.GetName().Version) + "" quiescent "" + Application.IsQuiescent + "" background "" + Application.IsInBackgroundMode);
        Application.UpdateScreen();
        Application.SystemVariableChanging += Changing;
        Application.SystemVariableChanged += Changed;
        Application.SetSystemVariable(""luprec"", 2);
        object value = Application.GetSystemVariable(""LUPREC"");
        Out.W(""luprec "" + value + "" "" + value.GetType().Name);
        Application.SystemVariableChanging -= Changing;
        Application.SystemVariableChanged -= Changed;
        Application.SetSystemVariable(""LUPREC"", 3);
        Out.W(""luprec "" + Application.GetSystemVariable(""LUPREC""));
        try { Application.GetSystemVariable(""NOSUCHVAR""); }
        catch (EvnoTec.ZaldeLix.Runtime.Exception e) { Out.W(""unknown "" + e.ErrorStatus); }
    }
}");
            // Each line of the script is typed at the command line in turn, so SYSVARS runs once
            // after the plug-in is loaded.
            string output = HostRun.Run("NETLOAD " + plugin + "\nSYSVARS\n");

            // While a command runs, the host is not quiescent. The events report the name in upper
            // case although it was set as "luprec", and the value comes back as Int16. After the
            // handlers are removed, setting 3 prints no further changing or changed line.
            Assert.Contains("|version True quiescent False background False|changing LUPREC|changed LUPREC True|luprec 2 Int16|luprec 3|unknown InvalidInput", output);
        }

        [Fact]
        public void AQuitThatBeginQuitVetoesIsAbortedAndTheNextOneEndsTheHost()
        {
            // BeginQuit vetoes only the quit on which s_quits becomes 1. Terminate prints through
            // Out after the document has been destroyed.
            string plugin = HostRun.Plugin(Prelude + @"
public class App : IExtensionApplication
{
    static int s_quits;
    public void Initialize()
    {
        Application.BeginQuit += (s, e) => { Out.W(""begin quit""); if (++s_quits == 1) e.Veto(); };
        Application.QuitAborted += (s, e) => Out.W(""quit aborted"");
        Application.QuitWillStart += (s, e) => Out.W(""quit will start "" + Application.DocumentManager.Count);
        Application.DocumentManager.DocumentDestroyed += (s, e) => Out.W(""destroyed"");
    }
    public void Terminate() { Out.W(""terminated""); }

    [CommandMethod(""BYE"")]
    public static void Bye() { Application.Quit(); Out.W(""quit posted""); }
}");
            // The third BYE is typed after the host should already have ended, so it must never
            // run.
            string output = HostRun.Run("NETLOAD " + plugin + "\nBYE\nBYE\nBYE\n");

            // Quit only posts the quit, because "quit posted" comes before BeginQuit. The veto on
            // the first BYE leads to QuitAborted.
            Assert.Contains("|quit posted|begin quit|quit aborted", output);
            // On the second BYE s_quits is 2, so there is no veto: QuitWillStart still sees one
            // document, and that document is then destroyed.
            Assert.Contains("|quit posted|begin quit|quit will start 1|destroyed", output);
            // Terminate is the last output, written after the document is gone.
            Assert.EndsWith("|terminated\n", output);
            // Exactly one quit starts, so the vetoed quit did not go on and the third BYE never
            // ran.
            Assert.Single(Regex.Matches(output, @"quit will start").Cast<Match>());
        }

        [Fact]
        public void CloseAllDoubleClickAndExtractionReachTheirHandlersUntilRemoved()
        {
            // UNWATCH removes only the close-all veto and Extraction. The double-click and
            // EndExtraction lambdas keep no reference that could remove them, so they stay
            // attached.
            string plugin = HostRun.Plugin(Prelude + @"
public static class Commands
{
    static void Extraction(object s, BeginExtractionEventArgs e) { Out.W(""begin extraction""); }
    static void VetoCloseAll(object s, BeginCloseAllEventArgs e) { Out.W(""close all vetoed""); e.Veto(); }

    [CommandMethod(""WATCH"")]
    public static void Watch()
    {
        Application.BeginCloseAll += VetoCloseAll;
        Application.BeginDoubleClick += (s, e) => Out.W(""double click "" + e.Location.X + "","" + e.Location.Y);
        Application.BeginExtraction += Extraction;
        Application.EndExtraction += (s, e) => Out.W(""end extraction"");
    }

    [CommandMethod(""UNWATCH"")]
    public static void Unwatch()
    {
        Application.BeginCloseAll -= VetoCloseAll;
        Application.BeginExtraction -= Extraction;
    }

    [CommandMethod(""COUNT"")]
    public static void Count() { Out.W(""count "" + Application.DocumentManager.Count); }
}");
            // The first CLOSEALL is vetoed, so COUNT prints 1. After UNWATCH the second CLOSEALL
            // goes through and COUNT prints 0, still reaching the command line through Out's
            // stored editor.
            string output = HostRun.Run("NETLOAD " + plugin + "\nWATCH\nDOUBLECLICK 3,4\nDATAEXTRACTION\nCLOSEALL\nCOUNT\nUNWATCH\nDATAEXTRACTION\nCLOSEALL\nCOUNT\n");

            Assert.Contains("|double click 3,4", output);
            Assert.Contains("|begin extraction|end extraction", output);
            Assert.Contains("|close all vetoed", output);
            Assert.Contains("|count 1", output);
            // DATAEXTRACTION runs twice. Begin extraction prints once, because its handler is
            // removed before the second run, but end extraction prints twice.
            Assert.Single(Regex.Matches(output, @"begin extraction").Cast<Match>());
            Assert.Equal(2, Regex.Matches(output, @"end extraction").Count);
            // Only the first CLOSEALL reaches the veto handler.
            Assert.Single(Regex.Matches(output, @"close all vetoed").Cast<Match>());
            Assert.Contains("|count 0", output);
        }

        [Fact]
        public void IdleModalAndPreTranslateMessageReachTheirHandlers()
        {
            // Eater returns true for every message, so once it is added it keeps all messages from
            // being dispatched. WATCH counts Idle, PreTranslateMessage and Windows Forms idle
            // calls and shows a modeless form that later commands invalidate and close. The extra
            // argument gives the source a reference to the Windows Forms assembly.
            string plugin = HostRun.Plugin(Prelude + @"
public class Eater : System.Windows.Forms.IMessageFilter
{
    public static int Count;
    public bool PreFilterMessage(ref System.Windows.Forms.Message m) { Count++; return true; }
}
public static class Commands
{
    static int s_idle, s_messages, s_formsIdle;

    [CommandMethod(""WATCH"")]
    public static void Watch()
    {
        Application.Idle += (s, e) => s_idle++;
        Application.PreTranslateMessage += (s, e) => s_messages++;
        System.Windows.Forms.Application.Idle += (s, e) => s_formsIdle++;
        Application.EnterModal += (s, e) => Out.W(""enter modal"");
        Application.LeaveModal += (s, e) => Out.W(""leave modal"");
        s_form = new System.Windows.Forms.Form();
        s_form.Show();
    }

    static System.Windows.Forms.Form s_form;

    [CommandMethod(""EAT"")]
    public static void Eat()
    {
        Out.W(""idle "" + (s_idle > 0) + "" forms idle "" + (s_formsIdle > 0) + "" messages "" + (s_messages > 0));
        s_messages = 0;
        System.Windows.Forms.Application.AddMessageFilter(new Eater());
        s_form.Invalidate();
    }

    [CommandMethod(""REPORT"")]
    public static void Report() { Out.W(""eaten "" + (Eater.Count > 0) + "" messages "" + s_messages); s_form.Close(); }
}", "System.Windows.Forms.dll");
            // OPTIONS opens a modal dialog whose prompt the typed X answers. EAT reads the
            // counters and installs the filter, and REPORT reads them again.
            string output = HostRun.Run("NETLOAD " + plugin + "\nWATCH\nOPTIONS\nX\nEAT\nREPORT\n");

            // EnterModal and LeaveModal bracket the dialog's prompt and the X that ends it.
            Assert.Matches(@"\|enter modal\s*Profiles \[Current/Reset/Save/eXit\] <eXit>: X\s*\|leave modal", output);
            // Between WATCH and EAT, the host raised Idle and PreTranslateMessage, and the Windows
            // Forms idle event fired.
            Assert.Contains("|idle True forms idle True messages True", output);
            // After EAT resets s_messages and adds Eater, the filter receives messages while
            // PreTranslateMessage receives none, so the count stays 0.
            Assert.Contains("|eaten True messages 0", output);
        }
    

        [Fact]
        public void TheInplaceTextEditorEditsAnMTextWithClipboardUndoAndItsDialogs()
        {
            // EDIT opens the editor on "Hello" with all text selected. COPYIT and PASTEIT work on
            // the open editor through InplaceTextEditor.Current, and EDIT prints the contents once
            // Invoke returns.
            string plugin = HostRun.Plugin(Prelude + @"
public static class Commands
{
    [CommandMethod(""EDIT"")]
    public static void Edit()
    {
        EvnoTec.ZaldeLix.DatabaseServices.MText text = new EvnoTec.ZaldeLix.DatabaseServices.MText();
        text.Contents = ""Hello"";
        InplaceTextEditorSettings settings = new InplaceTextEditorSettings();
        settings.Flags = InplaceTextEditorSettings.EditFlags.SelectAll;
        InplaceTextEditor.Invoke(text, settings);
        Out.W(""contents "" + text.Contents);
    }

    [CommandMethod(""COPYIT"")]
    public static void CopyIt()
    {
        InplaceTextEditor editor = InplaceTextEditor.Current;
        Out.W(""can copy "" + editor.CanCopy + "" can paste "" + editor.CanPaste);
        editor.Copy();
        editor.Wysiwyg = false;
        editor.Wysiwyg = false;
        Out.W(""wysiwyg "" + editor.Wysiwyg + "" can paste "" + editor.CanPaste);
    }

    [CommandMethod(""PASTEIT"")]
    public static void PasteIt()
    {
        InplaceTextEditor editor = InplaceTextEditor.Current;
        editor.Paste();
        editor.Undo();
        Out.W(""can redo "" + editor.CanRedo);
        editor.FindAndReplaceDialog();
        try { editor.Redo(); editor.Redo(); }
        catch (EvnoTec.ZaldeLix.Runtime.Exception e) { Out.W(""nothing to redo "" + e.ErrorStatus); }
    }
}");
            // The leading apostrophe runs COPYIT and PASTEIT while the editor stays open. "World"
            // is typed over the selection, the "o" and "0" lines answer the find-and-replace
            // dialog, and the empty line ends the edit.
            string output = HostRun.Run("NETLOAD " + plugin + "\nEDIT\n'COPYIT\nWorld\n'PASTEIT\no\n0\n\n");

            // With all text selected and nothing copied yet, copying is possible and pasting is
            // not. After Copy, pasting becomes possible.
            Assert.Contains("|can copy True can paste False|wysiwyg False can paste True", output);
            // Undoing the paste leaves something to redo, and the dialog's marker follows on the
            // same line.
            Assert.Contains("|can redo True[Find and Replace]", output);
            // Redoing twice ends in a Runtime.Exception with status NotApplicable.
            Assert.Contains("|nothing to redo NotApplicable", output);
            // "World" replaced the selected "Hello", the paste was undone, and the dialog turned
            // its o into 0.
            Assert.Contains("|contents W0rld", output);
        }

        [Fact]
        public void EditingABlockInPlaceRaisesTheLongTransactionEvents()
        {
            // WATCH prints each long-transaction event. XREF calls two XrefFileLock members that
            // have nothing to work on and prints their error statuses.
            string plugin = HostRun.Plugin(Prelude + @"
public static class Commands
{
    [CommandMethod(""WATCH"")]
    public static void Watch()
    {
        LongTransactionManager m = Application.LongTransactionManager;
        m.CheckingOut += (s, e) => Out.W(""checking out"");
        m.CheckedOut += (s, e) => Out.W(""checked out "" + (e.Transaction != null));
        m.CheckingIn += (s, e) => Out.W(""checking in"");
        m.CheckedIn += (s, e) => Out.W(""checked in"");
        m.Aborted += (s, e) => Out.W(""aborted"");
    }

    [CommandMethod(""XREF"")]
    public static void Xref()
    {
        using (XrefFileLock xrefLock = new XrefFileLock())
        {
            try { xrefLock.ReleaseFile(); }
            catch (EvnoTec.ZaldeLix.Runtime.Exception e) { Out.W(""nothing locked "" + e.ErrorStatus); }
            try { XrefFileLock.ConsistencyCheckLocal(EvnoTec.ZaldeLix.DatabaseServices.ObjectId.Null); }
            catch (EvnoTec.ZaldeLix.Runtime.Exception e) { Out.W(""no xref "" + e.ErrorStatus); }
        }
    }
}");
            // The drawing passed to Run defines block B1 for REFEDIT. As the assertions show,
            // REFCLOSE S checks the first edit back in and REFCLOSE D aborts the second.
            string output = HostRun.Run("NETLOAD " + plugin + "\nWATCH\nREFEDIT B1\nREFCLOSE S\nREFEDIT B1\nREFCLOSE D\nXREF\n", HostRun.Drawing("plan.dwg", "<drawing><blockdef name=\"B1\"/></drawing>"));

            // CheckedOut follows CheckingOut and carries a non-null transaction.
            Assert.Contains("|checking out|checked out True", output);
            Assert.Contains("|checking in|checked in", output);
            Assert.Contains("|aborted", output);
            // Releasing a lock that holds no file gives NotApplicable; checking consistency on
            // ObjectId.Null gives InvalidInput.
            Assert.Contains("|nothing locked NotApplicable|no xref InvalidInput", output);
        }

        [Fact]
        public void AnXrefFileLockReportsAChangedFileSavesItBackAndReloadsIt()
        {
            // site.dwg holds a single line, the content the last assertion looks for after the
            // save.
            string site = HostRun.Drawing("site.dwg", "<drawing><line start=\"0,0\" end=\"5,0\"/></drawing>");
            string plan = Path.Combine(Path.GetDirectoryName(site), "plan.dwg");
            // plan.dwg goes in the same folder and holds an xref to site.dwg plus an insert of it
            // with handle A0, which XLOCK looks up as 0xA0.
            File.WriteAllText(plan, "<drawing><xref name=\"SITE\" path=\"site.dwg\"/><insert name=\"SITE\" position=\"0,0\" handle=\"A0\"/></drawing>");
            // The site path is pasted into a verbatim string literal of the plug-in, so its
            // backslashes need no escaping. After LockFile, ConsistencyCheck lists no file. Moving
            // the site's write time five minutes ahead makes it list one, and after
            // ReleaseFile(false, true) it lists none again.
            string plugin = HostRun.Plugin(Prelude + @"
public static class Commands
{
    [CommandMethod(""XLOCK"")]
    public static void XLock()
    {
        EvnoTec.ZaldeLix.DatabaseServices.Database db = Application.DocumentManager.MdiActiveDocument.Database;
        EvnoTec.ZaldeLix.DatabaseServices.ObjectId insert = db.GetObjectId(false, new EvnoTec.ZaldeLix.DatabaseServices.Handle(0xA0), 0);
        using (XrefFileLock xrefLock = new XrefFileLock())
        {
            xrefLock.LockFile(insert);
            Out.W(""fresh "" + XrefFileLock.ConsistencyCheck(insert).Count);
            System.IO.File.SetLastWriteTimeUtc(@""" + site + @""", DateTime.UtcNow.AddMinutes(5));
            Out.W(""changed "" + XrefFileLock.ConsistencyCheck(insert).Count);
            xrefLock.ReleaseFile(false, true);
            Out.W(""saved and reloaded "" + XrefFileLock.ConsistencyCheck(insert).Count);
        }
    }
}");
            // plan is passed to Run as the drawing, so it is the active document whose database
            // XLOCK searches for handle A0.
            string output = HostRun.Run("NETLOAD " + plugin + "\nXLOCK\n", plan);

            Assert.Contains("|fresh 0|changed 1|saved and reloaded 0", output);
            // Saving back rewrote site.dwg, and the file still holds its line.
            Assert.Contains("<line", File.ReadAllText(site));
        }
    }
}
