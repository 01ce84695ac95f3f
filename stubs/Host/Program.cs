// Stand-in for the CAD application that hosts the layer: it starts the layer as the native host
// would, opens the drawings named on its command line (else a new drawing), and then reads typed
// lines as the CAD's command line does, printing what the layer writes. End of input quits through
// the layer's quit path.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Runtime;
using CoreApplication = EvnoTec.ZaldeLix.ApplicationServices.Core.Application;
using LayerExtensionLoader = EvnoTec.ZaldeLix.ApplicationServices.ExtensionLoader;

namespace ZaldeLixHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            return new HostSession().Run(args, Console.In, Console.Out);
        }
    }

    /// <summary>
    /// One run of the host over the given input; a MarshalByRefObject so that a caller can run it
    /// in an application domain of its own, as a separate CAD process.
    /// </summary>
    public sealed class HostSession : MarshalByRefObject
    {
        private readonly BlockingCollection<string> m_lines = new BlockingCollection<string>();
        private string m_pending;
        private bool m_cancelled;

        /// <summary>
        /// Runs the host over the typed text and returns what its command line printed.
        /// </summary>
        public string Run(string[] drawings, string typedLines)
        {
            StringWriter output = new StringWriter();
            Run(drawings, new StringReader(typedLines), output);
            return output.ToString();
        }

        public int Run(string[] drawings, TextReader input, TextWriter output)
        {
            HostCommandLine.Output = output;
            HostCommandLine.ReadLine = NextLine;
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    m_lines.Add(line);
                }
                m_lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            StartLayer();
            OpenDrawings(drawings);
            while (true)
            {
                HostCommandLine.Write("\nCommand: ");
                string command = NextLine();
                if (command == null)
                {
                    // End of input: the layer's own quit path posts the quit to this thread.
                    CoreApplication.Quit();
                }
                else
                {
                    Execute(command);
                }
                if (HostCommandLine.QuitPosted)
                {
                    HostCommandLine.QuitPosted = false;
                    if (Quit() || command == null)
                    {
                        return 0;
                    }
                }
            }
        }

        /// <summary>
        /// What the native host does before any plug-in loads: the exception filter, the toolkit
        /// flags, the extension loader, the dynamic-block handlers and the application object.
        /// </summary>
        private static void StartLayer()
        {
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionFilter.UnhandledExceptionEventHandler;
            AppDomain.CurrentDomain.FirstChanceException += UnhandledExceptionFilter.FirstChanceExceptionEventHandler;
            bool winformsLoaded = false;
            bool wpfLoaded = false;
            CoreApplication.CalculateWinformsOrWpfLoaded(ref winformsLoaded, ref wpfLoaded);
            if (winformsLoaded)
            {
                CoreApplication.OnWinformsLoaded();
            }
            if (wpfLoaded && WpfAvailable())
            {
                CoreApplication.OnWpfLoaded();
            }
            AppDomain.CurrentDomain.AssemblyLoad += OnToolkitLoad;
            LayerExtensionLoader.Initialize();
            Module1.InitializeDynBlock();
            HostUserInterface.RegisterCommands();
            HostRibbonUpdata.Start();
            EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices.Current = new HostServices();
            HostColorTheme.Start();
            new Application();
            StartRibbon();
            // The main window's document windows exist from the start: each drawing opens in one.
            _ = HostDocWindows.Instance;
        }

        /// <summary>
        /// The host's ribbon: its resource libraries are found beside the host, and as it loads it
        /// binds to the layer's data, which starts the ribbon's update engine.
        /// </summary>
        private static void StartRibbon()
        {
            EvnoTec.ZaldeLix.Runtime.ZwResourceCenter.Instance.ResourceFilesDirectory = AppDomain.CurrentDomain.BaseDirectory;
            EvnoTec.ZaldeLix.Runtime.ZwResourceCenter.Instance.SetResourceFilesDirectory("en-US");
            _ = Application.UIBindings;
        }

        private static void OnToolkitLoad(object sender, AssemblyLoadEventArgs e)
        {
            if (!CoreApplication.WinformsLoaded && CoreApplication.IsWinformsAssembly(e.LoadedAssembly))
            {
                CoreApplication.OnWinformsLoaded();
            }
            else if (!CoreApplication.WpfLoaded && CoreApplication.IsWpfAssembly(e.LoadedAssembly) && WpfAvailable())
            {
                CoreApplication.OnWpfLoaded();
            }
        }

        /// <summary>
        /// WPF runs only where its presentation framework exists (not under Mono, which has
        /// WindowsBase alone): only there does the host report it loaded.
        /// </summary>
        private static bool WpfAvailable()
        {
            return Type.GetType("System.Windows.Application, PresentationFramework", false) != null;
        }

        private static void OpenDrawings(string[] drawings)
        {
            foreach (string drawing in drawings)
            {
                HostDocumentManager.Instance.Open(drawing);
            }
            if (HostDocumentManager.Instance.Documents.Count == 0)
            {
                HostDocumentManager.Instance.New();
            }
        }

        /// <summary>
        /// The next typed line, echoed after the prompt; null at the end of input. Text posted to
        /// the command line comes first. While the host waits it is idle: it runs the queued live
        /// preview actions, the layer gets its idle notification and windows get their messages. A
        /// typed line ends the live preview shown.
        /// </summary>
        private string NextLine()
        {
            string line;
            if (m_pending != null)
            {
                line = m_pending;
                m_pending = null;
            }
            else if ((line = HostCommandLine.TakePosted()) != null)
            {
            }
            else
            {
                HostLivePreview.ExecuteQueuedActions();
                line = HostCommandLine.TakePosted();
                if (line != null)
                {
                    HostCommandLine.Write(line + "\n");
                    return line;
                }
                CoreApplication.OnIdle();
                if (CoreApplication.WinformsLoaded && System.Windows.Forms.Application.OpenForms.Count > 0)
                {
                    PumpMessages();
                }
                while (!m_lines.TryTake(out line, 20))
                {
                    if (m_lines.IsCompleted)
                    {
                        return null;
                    }
                    if (CoreApplication.WinformsLoaded)
                    {
                        PumpMessages();
                    }
                }
                HostLivePreview.EndAll();
            }
            HostCommandLine.Write(line + "\n");
            m_cancelled |= line == "^C" && HostCommandLine.CommandActive;
            return line;
        }

        private static void PumpMessages()
        {
            HostApplication.PumpMessages();
        }

        /// <summary>
        /// The first word names the command; the rest of the line answers its first prompt.
        /// </summary>
        private void Execute(string line)
        {
            string text = line.Trim();
            if (text.Length == 0)
            {
                return;
            }
            if (text == "^C")
            {
                HostCommandLine.Write("*Cancel*");
                return;
            }
            int space = text.IndexOf(' ');
            string name = space < 0 ? text : text.Substring(0, space);
            m_pending = space < 0 ? null : text.Substring(space + 1).Trim();
            HostDocument document = HostDocumentManager.Instance.Active;
            if (text.StartsWith("(", StringComparison.Ordinal) && document != null)
            {
                m_pending = null;
                HostLisp.Evaluate(document, text);
                return;
            }
            if (string.Equals(name, "NETLOAD", StringComparison.OrdinalIgnoreCase))
            {
                RunCommand(document, "NETLOAD", 0, NetLoad);
                return;
            }
            if (string.Equals(name, "PREVIEW", StringComparison.OrdinalIgnoreCase))
            {
                RunCommand(document, "PREVIEW", (int)(CommandFlags.Session | CommandFlags.UsePickSet), () => Preview(document));
                return;
            }
            HostCommandTable.Command command = HostCommandTable.Instance.Find(name);
            if (command == null)
            {
                m_pending = null;
                document?.OnUnknownCommand(name.ToUpperInvariant());
                HostCommandLine.Write("Unknown command \"" + name.ToUpperInvariant() + "\".");
                return;
            }
            RunCommand(document, command.GlobalName, command.Flags, () => ((CommandInvokeHandler)command.Handler)());
        }

        /// <summary>
        /// Runs a command; it ends, fails, or is cancelled when the user typed ^C while it ran. By
        /// its flags: a command that is not Session runs with the document locked AutoWrite (the
        /// lock is given back as "#NAME"), and one without UsePickSet finds no pickfirst set.
        /// </summary>
        private void RunCommand(HostDocument document, string globalName, int flags, Action run)
        {
            m_cancelled = false;
            HostCommandTable.Instance.CommandFailed = false;
            HostCommandLine.CommandActive = true;
            int lockMode = document == null ? 0 : document.LockMode;
            bool locks = document != null && (flags & (int)CommandFlags.Session) == 0;
            if (locks)
            {
                HostDocumentManager.Instance.ChangeLockMode(document, (int)DocumentLockMode.AutoWrite, globalName, false);
            }
            if (document != null && (flags & (int)CommandFlags.UsePickSet) == 0)
            {
                HostSelectionSets.SetPickFirst(document, null);
            }
            document?.OnCommandWillStart(globalName);
            try
            {
                run();
            }
            finally
            {
                HostCommandLine.CommandActive = false;
                m_pending = null;
            }
            if (m_cancelled)
            {
                document?.OnCommandCancelled(globalName);
            }
            else if (HostCommandTable.Instance.CommandFailed)
            {
                document?.OnCommandFailed(globalName);
            }
            else
            {
                document?.OnCommandEnded(globalName);
            }
            if (locks && !document.IsClosed)
            {
                HostDocumentManager.Instance.ChangeLockMode(document, lockMode, "#" + globalName, false);
            }
            RunCommandCalls();
            HostApplication.RunApplicationContext();
        }

        /// <summary>
        /// Runs the command lines a command handed over to run asynchronously, once it has
        /// returned: the first token names the command and the others answer its prompts. Each
        /// call's callback then resumes the code that awaits it.
        /// </summary>
        private void RunCommandCalls()
        {
            HostEditor.CommandCall call;
            while ((call = HostEditor.TakeCommandCall()) != null)
            {
                HostCommandLine.Write("\nCommand: " + call.Tokens[0] + "\n");
                for (int i = 1; i < call.Tokens.Length; i++)
                {
                    HostCommandLine.Post(call.Tokens[i]);
                }
                Execute(call.Tokens[0]);
                call.Callback();
            }
        }

        /// <summary>
        /// Runs a command line as a live preview in the document, as when the user hovers over a
        /// choice: the preview starts unless a handler vetoes it, the command runs while the
        /// preview records, and the preview stays shown, running the actions queued for it when
        /// idle, until the user types the next line.
        /// </summary>
        private void Preview(HostDocument document)
        {
            HostCommandLine.Write("Command to preview: ");
            string line = NextLine();
            if (string.IsNullOrWhiteSpace(line))
            {
                return;
            }
            if (!HostLivePreview.StartPreview(document))
            {
                HostCommandLine.Write("*Preview cancelled*");
                return;
            }
            HostLivePreview.StartRecording(document);
            try
            {
                Execute(line);
            }
            finally
            {
                HostLivePreview.EndRecording(document);
            }
        }

        /// <summary>
        /// Loads a plug-in assembly through the layer's extension loader.
        /// </summary>
        private void NetLoad()
        {
            HostCommandLine.Write("Assembly file name: ");
            string fileName = NextLine();
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            try
            {
                LayerExtensionLoader.Load(fileName.Trim('"'));
            }
            catch (System.Exception e) when (e is IOException || e is BadImageFormatException || e is ArgumentException)
            {
                HostCommandTable.Instance.CommandFailed = true;
                HostCommandLine.Write("Cannot load assembly. Error details: " + e.Message);
            }
        }

        /// <summary>
        /// The host's quit: handlers may veto it, and so may the handlers of closing all documents;
        /// otherwise the documents close, the current profile is saved and the plug-ins are
        /// terminated. False when vetoed.
        /// </summary>
        private bool Quit()
        {
            if (!HostApplication.OnBeginQuit() || !HostDocumentManager.Instance.MayCloseAll())
            {
                HostApplication.OnQuitAborted();
                HostCommandLine.Write("\n*Quit cancelled*\n");
                return false;
            }
            HostApplication.OnQuitWillStart();
            HostDocumentManager.Instance.CloseAll();
            HostProfiles.Save(HostProfiles.Current);
            LayerExtensionLoader.Terminate();
            HostCommandLine.Write("\n");
            return true;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>
    /// The host's services to the drawing database.
    /// </summary>
    internal sealed class HostServices : EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices
    {
    }
}
