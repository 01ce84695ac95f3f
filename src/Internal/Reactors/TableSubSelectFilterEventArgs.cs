using System;

namespace EvnoTec.ZaldeLix.Internal.Reactors
{
    /// <summary>
    /// Event data of the TableSubSelectFilter handlers; the event itself carries the news.
    /// </summary>
    public class TableSubSelectFilterEventArgs : EventArgs
    {
    }
}
