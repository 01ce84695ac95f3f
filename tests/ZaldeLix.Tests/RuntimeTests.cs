/*
 * Runs plug-in commands that test exception endings, the system-variable enumerator, unit
 * conversion, condition attributes and the runtime's synchronization context. The exception test
 * ends the host, so RunProcess starts the host in its own process, which lets the test read its
 * exit code and error stream. The other tests use the shared HostRun.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ZaldeLix.Tests
{
    public class RuntimeTests
    {
        /// <summary>
        /// Runs the host as a process of its own, for runs that end the process; returns its exit
        /// code, and what it printed on each stream.
        /// </summary>
        private static int RunProcess(string typedLines, out string output, out string error)
        {
            // Starts Host.exe from the test binaries under mono, with all three standard streams
            // redirected.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(HostRun.BinDirectory, "Host.exe") + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write(typedLines);
                // Closing input after the typed lines lets the host see end of input once they run
                // out.
                process.StandardInput.Close();
                // Standard error is drained in the background while standard output is read to the
                // end. That way a full error pipe cannot stall the host while the test waits on
                // output.
                System.Threading.Tasks.Task<string> errorText = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                error = errorText.Result;
                return process.ExitCode;
            }
        }

        [Fact]
        public void AnExceptionWithNoDialogHandlerOrFromNativeCodeEndsTheHost()
        {
            // Commands derives from the host's core Application class, so NODIALOG can call
            // SetShowExceptionDialogHandler unqualified.
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public class Commands : EvnoTec.ZaldeLix.ApplicationServices.Core.Application
{
    [CommandMethod(""NODIALOG"")]
    public static void NoDialog() { SetShowExceptionDialogHandler(null); }

    [CommandMethod(""BREAK"")]
    public static void Break() { throw new InvalidOperationException(""managed""); }

    [CommandMethod(""NATIVE"")]
    public static void Native() { throw new AccessViolationException(""native""); }

    [CommandMethod(""AFTER"")]
    public static void After() { Out.W(""after""); }
}");
            string output, error;
            // With the default handler, BREAK's managed exception is only reported and the host
            // goes on. NATIVE's AccessViolationException then ends it with exit code 255 and puts
            // its text on standard error, so AFTER never prints.
            int exitCode = RunProcess("NETLOAD " + plugin + "\nBREAK\nNATIVE\nAFTER\n", out output, out error);

            Assert.Contains("Unhandled exception: System.InvalidOperationException: managed", output);
            Assert.Equal(255, exitCode);
            Assert.Contains("System.AccessViolationException: native", error);
            Assert.DoesNotContain("|after", output);

            // Once NODIALOG clears the handler, BREAK's managed exception alone ends the host the
            // same way.
            exitCode = RunProcess("NETLOAD " + plugin + "\nNODIALOG\nBREAK\nAFTER\n", out output, out error);

            Assert.Equal(255, exitCode);
            Assert.Contains("System.InvalidOperationException: managed", error);
            Assert.DoesNotContain("|after", output);
        }

        [Fact]
        public void TheSystemVariableEnumeratorWalksTheHostsVariables()
        {
            // Current throws before the first MoveNext, and after Reset one MoveNext returns the
            // first variable again.
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public static class Commands
{
    [CommandMethod(""VARS"")]
    public static void Vars()
    {
        using (SystemVariableEnumerator e = new SystemVariableEnumerator())
        {
            try { object x = e.Current; }
            catch (InvalidOperationException) { Out.W(""no current before MoveNext""); }
            int count = 0;
            string first = null;
            bool luprec = false;
            while (e.MoveNext())
            {
                count++;
                first = first ?? e.Current.Name;
                luprec |= e.Current.Name == ""LUPREC"";
            }
            e.Reset();
            e.MoveNext();
            Out.W(""luprec "" + luprec + "" many "" + (count > 10) + "" first again "" + (e.Current.Name == first));
        }
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nVARS\n");

            Assert.Contains("|no current before MoveNext|luprec True many True first again True", output);
        }

        [Fact]
        public void ConverterFormatsAndParsesInTheDrawingsUnits()
        {
            // The architectural 1'-6" is 12 + 6 = 18 units. Without a format or precision, 1.5
            // prints as 1.5000, and text that is not a distance throws the runtime's Exception.
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public static class Commands
{
    [CommandMethod(""UNITS"")]
    public static void Units()
    {
        Out.W(Converter.DistanceToString(1.5, DistanceUnitFormat.Decimal, 2) + "" "" + Converter.DistanceToString(1.5) + "" "" + Converter.StringToDistance(""1'-6\"""", DistanceUnitFormat.Architectural));
        Out.W(Converter.AngleToString(Math.PI / 2, AngularUnitFormat.Degrees, 1) + "" "" + Math.Round(Converter.StringToAngle(""90""), 6));
        try { Converter.StringToDistance(""abc""); }
        catch (EvnoTec.ZaldeLix.Runtime.Exception) { Out.W(""not a distance""); }
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nUNITS\n");

            Assert.Contains("|1.50 1.5000 18|90.0 " + Math.Round(Math.PI / 2, 6) + "|not a distance", output);
        }

        [Fact]
        public void ConditionAttributesAndTheSynchronizationContextWork()
        {
            string file = HostRun.Drawing("exists.dwg");
            // Set in the test process before the host runs. The expected output has the VALUE
            // check pass against Value, so the match ignores case.
            Environment.SetEnvironmentVariable("ZALDELIX_TEST_VAR", "Value");
            // The file path goes into a verbatim literal in the plug-in source, so its backslashes
            // stay single.
            string plugin = HostRun.Plugin(ApplicationTests.Prelude + @"
public static class Commands
{
    [CommandMethod(""CONDITIONS"")]
    public static void Conditions()
    {
        Out.W(new EnvVarExistsConditionAttribute(""ZALDELIX_TEST_VAR"", null).Evaluate() + "" "" + new EnvVarExistsConditionAttribute(""ZALDELIX_TEST_VAR"", ""VALUE"").Evaluate() + "" ""
            + new EnvVarExistsConditionAttribute(""ZALDELIX_TEST_VAR"", ""other"").Evaluate() + "" "" + new EnvVarExistsConditionAttribute(""ZALDELIX_NO_VAR"", null).Evaluate());
        Out.W(new FileExistsConditionAttribute(@""" + file + @""").Evaluate() + "" "" + new FileExistsConditionAttribute(@""" + file + @".missing"").Evaluate());
        EvnoTec.ZaldeLix.Runtime.SynchronizationContext context = new EvnoTec.ZaldeLix.Runtime.SynchronizationContext();
        int thread = 0;
        context.Send(state => thread = System.Threading.Thread.CurrentThread.ManagedThreadId, null);
        Out.W(""sent inline "" + (thread == System.Threading.Thread.CurrentThread.ManagedThreadId) + "" copy "" + context.CreateCopy().GetType().FullName);
    }
}");
            string output = HostRun.Run("NETLOAD " + plugin + "\nCONDITIONS\n");

            // Send runs the callback on the calling thread, and CreateCopy returns a plain
            // System.Threading.SynchronizationContext.
            Assert.Contains("|True True False False|True False|sent inline True copy System.Threading.SynchronizationContext", output);
        }
    }
}
