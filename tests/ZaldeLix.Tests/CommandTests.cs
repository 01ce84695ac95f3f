/*
 * Checks how NETLOAD turns a plug-in's classes into commands, and how commands, their document
 * events and a plug-in's IExtensionApplication behave. Each test joins Usings with source that
 * prints through Write, types NETLOAD and some commands, and matches marked text in the output.
 * The "|" before each message lets several messages be matched as one string.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ZaldeLix.Tests
{
    public class CommandTests
    {
        private const string Usings = @"
using System;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Runtime;
";

        /// <summary>
        /// Builds the source of a statement that writes on the active document's command line. text
        /// is inserted as C# source, so a literal must bring its own quotes, as in
        /// Write(@"""|hello"" ").
        /// </summary>
        private static string Write(string text)
        {
            return "Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(" + text + ");";
        }

        [Fact]
        public void NetloadRegistersStaticCommandsAndInstanceCommandsWithOneInstancePerDocument()
        {
            string drawing = HostRun.Drawing("second.dwg");
            // The drawing path goes into an ordinary C# string literal in the plug-in, so each
            // backslash is doubled there.
            string plugin = HostRun.Plugin(Usings + @"
public static class Statics
{
    [CommandMethod(""HELLO"")]
    public static void Hello() { " + Write(@"""|hello"" ") + @" }

    [CommandMethod(""OPENSECOND"")]
    public static void OpenSecond() { Application.DocumentManager.Open(""" + drawing.Replace("\\", "\\\\") + @""", false); }
}
public class PerDocument
{
    private int m_count;

    [CommandMethod(""COUNT"")]
    public void Count() { m_count++; " + Write(@"""|count "" + m_count") + @" }
}");
            // COUNT runs twice in the first document and once more after OPENSECOND.
            string output = HostRun.Run("NETLOAD " + plugin + "\nHELLO\nCOUNT\nCOUNT\nOPENSECOND\nCOUNT\n");

            Assert.Contains("|hello", output);
            // The counts are 1, 2, 1. Static commands need no instance, while the instance method
            // of PerDocument gets a new object in the second document, with m_count back at 0.
            Assert.Equal(new[] { "1", "2", "1" }, Regex.Matches(output, @"\|count (\d)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray());
        }

        [Fact]
        public void AnAssemblyCommandClassAttributeLimitsTheScanToTheNamedTypes()
        {
            // Only Listed is named by the assembly-level CommandClass attribute, so the command in
            // NotListed is never registered.
            string plugin = HostRun.Plugin(Usings + @"
[assembly: CommandClass(typeof(Listed))]
public static class Listed
{
    [CommandMethod(""LISTED"")]
    public static void Run() { " + Write(@"""|listed"" ") + @" }
}
public static class NotListed
{
    [CommandMethod(""NOTLISTED"")]
    public static void Run() { " + Write(@"""|not listed"" ") + @" }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nLISTED\nNOTLISTED\n");

            Assert.Contains("|listed", output);
            Assert.DoesNotContain("|not listed", output);
            // Typing NOTLISTED gives the host's unknown-command message instead of running the
            // method.
            Assert.Contains("Unknown command \"NOTLISTED\"", output);
        }

        [Fact]
        public void TheExtensionApplicationIsInitializedOnceOnLoadAndTerminatedAtQuit()
        {
            // The drawing is made only for its folder. Terminate writes a file there rather than a
            // message, and the test reads that file after Run returns.
            string log = Path.Combine(Path.GetDirectoryName(HostRun.Drawing("x.dwg")), "terminate.log");
            string plugin = HostRun.Plugin(Usings + @"
public class App : IExtensionApplication
{
    public void Initialize() { " + Write(@"""|initialized"" ") + @" }
    public void Terminate() { System.IO.File.WriteAllText(@""" + log + @""", ""terminated""); }
}");
            // Loading the same plug-in twice must not initialize it twice.
            string output = HostRun.Run("NETLOAD " + plugin + "\nNETLOAD " + plugin + "\n");

            Assert.Single(Regex.Matches(output, @"\|initialized").Cast<Match>());
            // Terminate has run by the time Run returns, which is when the host has quit after the
            // script.
            Assert.Equal("terminated", File.ReadAllText(log));
        }

        [Fact]
        public void ACommandRunsBetweenCommandWillStartAndCommandEnded()
        {
            // The handlers are attached in Initialize to the document that is active at load, so
            // they see every command typed after NETLOAD.
            string plugin = HostRun.Plugin(Usings + @"
public class App : IExtensionApplication
{
    public void Initialize()
    {
        Document d = Application.DocumentManager.MdiActiveDocument;
        d.CommandWillStart += (s, e) => " + Write(@"""|will start "" + e.GlobalCommandName") + @";
        d.CommandEnded += (s, e) => " + Write(@"""|ended "" + e.GlobalCommandName") + @";
        d.CommandFailed += (s, e) => " + Write(@"""|failed "" + e.GlobalCommandName") + @";
    }
    public void Terminate() { }

    [CommandMethod(""WORK"")]
    public static void Work() { " + Write(@"""|working"" ") + @" }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nWORK\n");

            // CommandWillStart comes before the command's own output and CommandEnded comes after
            // it, both carrying the global name.
            Assert.Contains("|will start WORK|working|ended WORK", output);
        }

        [Fact]
        public void ACommandThatThrowsFailsIsReportedAndTheHostGoesOn()
        {
            // BREAK throws out of the command method, and AFTER shows that the host still runs the
            // next command.
            string plugin = HostRun.Plugin(Usings + @"
public class App : IExtensionApplication
{
    public void Initialize()
    {
        Document d = Application.DocumentManager.MdiActiveDocument;
        d.CommandEnded += (s, e) => " + Write(@"""|ended "" + e.GlobalCommandName") + @";
        d.CommandFailed += (s, e) => " + Write(@"""|failed "" + e.GlobalCommandName") + @";
    }
    public void Terminate() { }

    [CommandMethod(""BREAK"")]
    public static void Break() { throw new InvalidOperationException(""broken on purpose""); }

    [CommandMethod(""AFTER"")]
    public static void After() { " + Write(@"""|after"" ") + @" }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nBREAK\nAFTER\n");

            // The exception is reported with its type and message.
            Assert.Contains("Unhandled exception: System.InvalidOperationException: broken on purpose", output);
            Assert.Contains("|failed BREAK", output);
            // A command that throws raises CommandFailed instead of CommandEnded.
            Assert.DoesNotContain("|ended BREAK", output);
            Assert.Contains("|after|ended AFTER", output);
        }

        [Fact]
        public void ANameThatIsNoCommandRaisesUnknownCommand()
        {
            // No command is named NOSUCHCOMMAND, so typing it raises UnknownCommand with that
            // name.
            string plugin = HostRun.Plugin(Usings + @"
public class App : IExtensionApplication
{
    public void Initialize()
    {
        Application.DocumentManager.MdiActiveDocument.UnknownCommand += (s, e) => " + Write(@"""|unknown "" + e.GlobalCommandName") + @";
    }
    public void Terminate() { }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nNOSUCHCOMMAND\n");

            Assert.Contains("|unknown NOSUCHCOMMAND", output);
        }

        [Fact]
        public void AHandlerRemovedFromADocumentEventIsNoLongerCalled()
        {
            // Report is a named method, so STOP removes the same delegate that Initialize
            // attached.
            string plugin = HostRun.Plugin(Usings + @"
public class App : IExtensionApplication
{
    private static void Report(object sender, CommandEventArgs e) { " + Write(@"""|will start "" + e.GlobalCommandName") + @" }
    public void Initialize() { Application.DocumentManager.MdiActiveDocument.CommandWillStart += Report; }
    public void Terminate() { }

    [CommandMethod(""STOP"")]
    public static void Stop() { Application.DocumentManager.MdiActiveDocument.CommandWillStart -= Report; }

    [CommandMethod(""AFTER"")]
    public static void After() { " + Write(@"""|after"" ") + @" }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nSTOP\nAFTER\n");

            // The start of STOP itself is still reported, because the handler is removed only
            // while STOP runs.
            Assert.Contains("|will start STOP", output);
            Assert.Contains("|after", output);
            // After STOP, nothing reports the start of AFTER.
            Assert.DoesNotContain("|will start AFTER", output);
        }

        [Fact]
        public void APerDocumentClassGetsOneInstanceForEachDocument()
        {
            string drawing = HostRun.Drawing("second.dwg");
            // The assembly-level PerDocumentClass attribute names PerDocument. Its constructor
            // gets the document and writes the document's file name.
            string plugin = HostRun.Plugin(Usings + @"
[assembly: PerDocumentClass(typeof(PerDocument))]
public class PerDocument
{
    public PerDocument(Document document) { document.Editor.WriteMessage(""|instance for "" + System.IO.Path.GetFileName(document.Name)); }
}
public static class Commands
{
    [CommandMethod(""OPENSECOND"")]
    public static void OpenSecond() { Application.DocumentManager.Open(""" + drawing.Replace("\\", "\\\\") + @""", false); }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nOPENSECOND\n");

            // Drawing1.dwg, the document open at NETLOAD, gets exactly one instance, and
            // second.dwg gets one when it opens.
            Assert.Single(Regex.Matches(output, @"\|instance for Drawing1.dwg").Cast<Match>());
            Assert.Single(Regex.Matches(output, @"\|instance for second.dwg").Cast<Match>());
        }

        [Fact]
        public void APlugInWhosePerDocumentClassOrInitializeThrowsIsReported()
        {
            // Two separate plug-ins are loaded one after the other: one fails in its per-document
            // constructor and one fails in Initialize.
            string perDocument = HostRun.Plugin(Usings + @"
[assembly: PerDocumentClass(typeof(PerDocument))]
public class PerDocument
{
    public PerDocument(Document document) { throw new InvalidOperationException(""per-document broken""); }
}");
            string application = HostRun.Plugin(Usings + @"
public class App : IExtensionApplication
{
    public void Initialize() { throw new InvalidOperationException(""initialize broken""); }
    public void Terminate() { }
}");
            string output = HostRun.Run("NETLOAD " + perDocument + "\nNETLOAD " + application + "\n");

            // Each failure is reported as an unhandled exception, and the second NETLOAD still
            // runs after the first one failed.
            Assert.Contains("Unhandled exception: System.InvalidOperationException: per-document broken", output);
            Assert.Contains("Unhandled exception: System.InvalidOperationException: initialize broken", output);
        }
    }
}
