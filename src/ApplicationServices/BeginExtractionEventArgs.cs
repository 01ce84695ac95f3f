using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// Arguments for the extraction notifications; no data is carried.
    /// </summary>
    public sealed class BeginExtractionEventArgs : EventArgs
    {
        internal BeginExtractionEventArgs()
        {
        }
    }
}
