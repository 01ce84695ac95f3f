/*
 * Checks how the host opens documents at start-up and when a plug-in opens one. Each test builds
 * plug-in source from Usings and a command class, passes it to HostRun.Plugin, and runs a script
 * that NETLOADs the result and types the command, with any drawing paths given as further
 * arguments. Commands print through Print. Each assertion looks for one exact joined run of those
 * prints, so the order of the writes matters.
 */
using Xunit;

namespace ZaldeLix.Tests
{
    public class StartTests
    {
        private const string Usings = @"
using System;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Runtime;
";

        /// <summary>
        /// Wraps a C# expression in a WriteMessage call on the active document's editor, giving one
        /// statement of plug-in source. The expression is pasted in as it stands, so it must be
        /// valid C# in which quotes are doubled.
        /// </summary>
        private static string Print(string expression)
        {
            return "Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(" + expression + ");";
        }

        [Fact]
        public void TheDrawingsNamedOnTheCommandLineAreOpenAndTheLastIsActive()
        {
            string first = HostRun.Drawing("first.dwg");
            string second = HostRun.Drawing("second.dwg");
            string plugin = HostRun.Plugin(Usings + @"
public static class Commands
{
    [CommandMethod(""DOCS"")]
    public static void Docs()
    {
        " + Print(@"""count="" + Application.DocumentManager.Count") + @"
        foreach (Document d in Application.DocumentManager)
            " + Print(@"""|doc="" + d.Name") + @"
        " + Print(@"""|active="" + Application.DocumentManager.MdiActiveDocument.Name") + @"
    }
}");
            // The drawings follow in order, so second is the one expected to be active.
            string output = HostRun.Run("NETLOAD " + plugin + "\nDOCS\n", first, second);

            // Messages carry no line breaks, so the prints run together, and enumerating the
            // manager must give the documents in the order they were opened.
            Assert.Contains("count=2|doc=" + first + "|doc=" + second + "|active=" + second, output);
        }

        [Fact]
        public void WithoutDrawingsTheHostOpensANewUnnamedOne()
        {
            string plugin = HostRun.Plugin(Usings + @"
public static class Commands
{
    [CommandMethod(""DOCS"")]
    public static void Docs()
    {
        Document d = Application.DocumentManager.MdiActiveDocument;
        " + Print(@"""count="" + Application.DocumentManager.Count + "" named="" + d.IsNamedDrawing + "" "" + System.IO.Path.GetFileName(d.Name)") + @"
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nDOCS\n");

            // Only the file name is compared, since d.Name may include a folder.
            Assert.Contains("count=1 named=False Drawing1.dwg", output);
        }

        [Fact]
        public void OpeningADrawingActivatesItAndRaisesTheCollectionEvents()
        {
            string drawing = HostRun.Drawing("opened.dwg");
            // The path goes into an ordinary C# string literal in the generated source, so each
            // backslash is doubled. The handlers are attached in Initialize, so they are live
            // before OPENIT runs.
            string plugin = HostRun.Plugin(Usings + @"
public class App : IExtensionApplication
{
    public void Initialize()
    {
        DocumentCollection docs = Application.DocumentManager;
        docs.DocumentCreated += (s, e) => e.Document.Editor.WriteMessage(""|created "" + System.IO.Path.GetFileName(e.Document.Name));
        docs.DocumentToBeDeactivated += (s, e) => e.Document.Editor.WriteMessage(""|deactivating "" + System.IO.Path.GetFileName(e.Document.Name));
        docs.DocumentActivated += (s, e) => e.Document.Editor.WriteMessage(""|activated "" + System.IO.Path.GetFileName(e.Document.Name));
    }
    public void Terminate() { }

    [CommandMethod(""OPENIT"")]
    public static void OpenIt()
    {
        Document d = Application.DocumentManager.Open(""" + drawing.Replace("\\", "\\\\") + @""", false);
        " + Print(@"""|returned "" + (d == Application.DocumentManager.MdiActiveDocument) + "" "" + Application.DocumentManager.Count") + @"
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nOPENIT\n");

            // Expected order: created for the new document, then the old one deactivates, then the
            // new one activates. Open returns only after all of this, with its document already
            // active and the count at two.
            Assert.Contains("|created opened.dwg|deactivating Drawing1.dwg|activated opened.dwg|returned True 2", output);
        }
    }
}
