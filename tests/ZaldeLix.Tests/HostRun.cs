using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Microsoft.CSharp;
using ZaldeLixHost;

// Each run of the host creates and unloads an application domain; Mono does that reliably only one
// at a time, so the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ZaldeLix.Tests
{
    /// <summary>
    /// Runs the host as a separate CAD process would run: each run gets an application domain of
    /// its own, so the layer starts fresh, and plug-ins are loaded by typing NETLOAD.
    /// </summary>
    internal static class HostRun
    {
        private static readonly object DomainLock = new object();

        public static readonly string BinDirectory = Path.GetDirectoryName(new Uri(typeof(HostRun).Assembly.CodeBase).LocalPath);

        /// <summary>
        /// Runs the host over the typed lines and returns what its command line printed.
        /// </summary>
        public static string Run(string typedLines, params string[] drawings)
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = BinDirectory;
            AppDomain domain;
            // Mono's CreateDomain is not safe while test classes create domains in parallel.
            lock (DomainLock)
            {
                domain = AppDomain.CreateDomain("host-" + Guid.NewGuid().ToString("N"), null, setup);
            }
            try
            {
                HostSession session = (HostSession)domain.CreateInstanceFromAndUnwrap(Path.Combine(BinDirectory, "Host.exe"), typeof(HostSession).FullName);
                return session.Run(drawings, typedLines);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Compiles a plug-in from C# source against the layer (and the assemblies named: the
        /// framework's by name, others by path) and returns the assembly's path.
        /// </summary>
        public static string Plugin(string source, params string[] references)
        {
            string directory = Path.Combine(Path.GetTempPath(), "zaldelix-tests");
            Directory.CreateDirectory(directory);
            CompilerParameters parameters = new CompilerParameters();
            parameters.OutputAssembly = Path.Combine(directory, "Plugin" + Guid.NewGuid().ToString("N") + ".dll");
            parameters.ReferencedAssemblies.Add("System.dll");
            parameters.ReferencedAssemblies.Add("System.Core.dll");
            parameters.ReferencedAssemblies.Add(Path.Combine(BinDirectory, "ZaldeLix.dll"));
            parameters.ReferencedAssemblies.AddRange(references);
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                CompilerResults results = provider.CompileAssemblyFromSource(parameters, source);
                if (results.Errors.HasErrors)
                {
                    throw new InvalidOperationException(string.Join("\n", results.Errors.Cast<CompilerError>().Select(e => e.ToString())));
                }
            }
            return parameters.OutputAssembly;
        }

        /// <summary>
        /// A drawing file in the host's format, with no entities.
        /// </summary>
        public static string Drawing(string name)
        {
            string directory = Path.Combine(Path.GetTempPath(), "zaldelix-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            string path = Path.Combine(directory, name);
            File.WriteAllText(path, "<drawing />\n");
            return path;
        }

        /// <summary>
        /// A drawing file in the host's format with the given content.
        /// </summary>
        public static string Drawing(string name, string content)
        {
            string path = Drawing(name);
            File.WriteAllText(path, content);
            return path;
        }
    }
}
