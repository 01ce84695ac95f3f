// Stand-in for the host's Runtime library: names the module a DynamicLinker event is about.
using System;

namespace EvnoTec.ZaldeLix.Runtime
{
    public sealed class DynamicLinkerEventArgs : EventArgs
    {
        internal DynamicLinkerEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }
}
