using System;
using System.Collections.Generic;
using System.Reflection;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// Registers commands with the host's command table and runs them when the host calls back. A
    /// plain CommandClass holds static methods; PerDocumentCommandClass holds instance methods.
    /// </summary>
    internal class CommandClass : IDisposable
    {
        /// <summary>
        /// One registered command. The handler is kept here, because the host holds only its
        /// function pointer.
        /// </summary>
        protected sealed class CommandEntry
        {
            public ICommandLineCallable Attribute;
            public MethodInfo Method;
            public CommandInvokeHandler Handler;
        }

        private List<CommandEntry> mCommands = new List<CommandEntry>();

        public void AddCommand(ICommandLineCallable attribute, MethodInfo method)
        {
            CommandEntry entry = new CommandEntry();
            entry.Attribute = attribute;
            entry.Method = method;
            entry.Handler = delegate { this.Invoke(entry); };
            mCommands.Add(entry);
            Register(entry);
        }

        /// <summary>
        /// Registers every command again, replacing what the host table holds under those names.
        /// </summary>
        public void ReDefunEx()
        {
            foreach (CommandEntry entry in mCommands)
            {
                Register(entry);
            }
        }

        private static unsafe void Register(CommandEntry entry)
        {
            ICommandLineCallable attribute = entry.Attribute;
            string groupName = attribute.GroupName ?? entry.Method.ReflectedType.Assembly.GetName().Name;
            string localName = attribute.LocalizedNameId ?? attribute.GlobalName;
            Interop.Check(Module1.zcedRegCmds()->addCommand(groupName, attribute.GlobalName, localName, (int)attribute.Flags, entry.Handler));
        }

        /// <summary>
        /// The object whose method runs; null for static methods.
        /// </summary>
        protected virtual object GetTarget(MethodInfo method)
        {
            return null;
        }

        /// <summary>
        /// Runs the command. An exception is reported to the host as a failed command and goes to
        /// the unhandled exception filter, so it never reaches the host's command loop.
        /// </summary>
        private unsafe void Invoke(CommandEntry entry)
        {
            try
            {
                // A command of a .NET plug-in is starting: the ribbon's update engine tells its listeners.
                EvnoTec.ZaldeLix.Windows.Data.RibbonUpdataEngine.Instance().OnNetCommandStartEvent(new CommandEventArgs(entry.Attribute.GlobalName));
                entry.Method.Invoke(GetTarget(entry.Method), null);
            }
            catch (System.Exception e)
            {
                System.Exception exception = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Module1.zcedRegCmds()->commandFailed(entry.Attribute.GlobalName);
                UnhandledExceptionFilter.CerOrShowExceptionDialog(exception);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (CommandEntry entry in mCommands)
                {
                    Unregister(entry);
                }
                mCommands.Clear();
            }
        }

        private static unsafe void Unregister(CommandEntry entry)
        {
            ICommandLineCallable attribute = entry.Attribute;
            string groupName = attribute.GroupName ?? entry.Method.ReflectedType.Assembly.GetName().Name;
            Module1.zcedRegCmds()->removeCmd(groupName, attribute.GlobalName);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
