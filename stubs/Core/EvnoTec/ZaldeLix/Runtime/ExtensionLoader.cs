// Stand-in for the host's Runtime library: loads plug-in assemblies by file name.
using System;
using System.IO;
using System.Reflection;

namespace EvnoTec.ZaldeLix.Runtime
{
    public static class ExtensionLoader
    {
        /// <summary>
        /// Loads the assembly from the file; loading a file already loaded returns that assembly.
        /// </summary>
        public static Assembly Load(string fileName)
        {
            return Assembly.LoadFrom(Path.GetFullPath(fileName));
        }

        public static bool IsLoaded(string fileName)
        {
            string fullPath = Path.GetFullPath(fileName);
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!assembly.IsDynamic && string.Equals(assembly.Location, fullPath, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
