using System;
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The ribbon's commands by name (Commands["LINE"]): each runs the host command of its name.
    /// </summary>
    public sealed class Commands : ILookup<Command>
    {
        private readonly Dictionary<string, Command> mItems = new Dictionary<string, Command>(StringComparer.OrdinalIgnoreCase);

        public Command this[string key]
        {
            get
            {
                if (string.IsNullOrEmpty(key))
                    return null;
                Command command;
                if (!mItems.TryGetValue(key, out command))
                {
                    command = new Command(key);
                    mItems.Add(key, command);
                }
                return command;
            }
        }
    }
}
