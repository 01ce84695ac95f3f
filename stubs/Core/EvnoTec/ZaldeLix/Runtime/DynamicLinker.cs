// Stand-in for the host's Runtime library: the host's loader of native modules, which tells
// listeners when a module is loaded.
using System;
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.Runtime
{
    public sealed class DynamicLinker
    {
        private readonly HashSet<string> m_loaded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        internal DynamicLinker()
        {
        }

        public event ModuleLoadedEventHandler ModuleLoaded;

        public bool IsModuleLoaded(string moduleName)
        {
            return m_loaded.Contains(moduleName);
        }

        /// <summary>
        /// Loads the module once; ModuleLoaded is raised only for a module not loaded before.
        /// </summary>
        public bool LoadModule(string fileName, bool printit, bool asCmd)
        {
            if (m_loaded.Add(fileName) && ModuleLoaded != null)
            {
                ModuleLoaded(this, new DynamicLinkerEventArgs(fileName));
            }
            return true;
        }

        public bool UnloadModule(string fileName, bool printit)
        {
            return m_loaded.Remove(fileName);
        }
    }
}
