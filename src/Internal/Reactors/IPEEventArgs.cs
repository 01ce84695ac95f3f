using System;

namespace EvnoTec.ZaldeLix.Internal.Reactors
{
    /// <summary>
    /// Event data of the IPE handlers; the event itself carries the news.
    /// </summary>
    public class IPEEventArgs : EventArgs
    {
    }
}
