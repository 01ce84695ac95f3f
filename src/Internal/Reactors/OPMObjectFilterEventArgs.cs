using System;

namespace EvnoTec.ZaldeLix.Internal.Reactors
{
    /// <summary>
    /// Event data of the OPMObjectFilter handlers; the event itself carries the news.
    /// </summary>
    public class OPMObjectFilterEventArgs : EventArgs
    {
    }
}
