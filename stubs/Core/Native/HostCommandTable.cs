// Stand-in for the host CAD's command table: the commands registered by name, with the function
// the host calls to run each.
using System;
using System.Collections.Generic;

internal sealed class HostCommandTable
{
    internal sealed class Command
    {
        public string GroupName;
        public string GlobalName;
        public string LocalName;
        public int Flags;
        public Delegate Handler;
    }

    private static HostCommandTable s_instance;
    private readonly Dictionary<string, Command> m_commands = new Dictionary<string, Command>(StringComparer.OrdinalIgnoreCase);

    public static HostCommandTable Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new HostCommandTable();
                HostCommands.Register(s_instance);
            }
            return s_instance;
        }
    }

    /// <summary>
    /// Set when the running command reported that it failed.
    /// </summary>
    public bool CommandFailed { get; set; }

    /// <summary>
    /// A command registered again under the same name replaces the earlier one.
    /// </summary>
    public void Add(Command command)
    {
        Remove(command.GlobalName);
        m_commands[command.GlobalName] = command;
        if (!string.IsNullOrEmpty(command.LocalName))
        {
            m_commands[command.LocalName] = command;
        }
    }

    public bool Remove(string globalName)
    {
        Command command;
        if (!m_commands.TryGetValue(globalName, out command))
        {
            return false;
        }
        m_commands.Remove(command.GlobalName);
        if (!string.IsNullOrEmpty(command.LocalName))
        {
            m_commands.Remove(command.LocalName);
        }
        return true;
    }

    /// <summary>
    /// Finds a command by its global or local name, or by the global name behind a leading '_'.
    /// </summary>
    public Command Find(string name)
    {
        Command command;
        if (m_commands.TryGetValue(name, out command))
        {
            return command;
        }
        if (name.StartsWith("_", StringComparison.Ordinal) && m_commands.TryGetValue(name.Substring(1), out command))
        {
            return command;
        }
        return null;
    }

    /// <summary>
    /// Runs the Transparent command that "'NAME" typed at a prompt names; false when the text names
    /// none.
    /// </summary>
    public bool RunTransparent(string text)
    {
        Command command = text.StartsWith("'", StringComparison.Ordinal) ? Find(text.Substring(1)) : null;
        if (command == null || (command.Flags & (int)EvnoTec.ZaldeLix.Runtime.CommandFlags.Transparent) == 0)
        {
            return false;
        }
        ((EvnoTec.ZaldeLix.Runtime.CommandInvokeHandler)command.Handler)();
        return true;
    }
}
