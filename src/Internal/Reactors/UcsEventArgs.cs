using System;

namespace EvnoTec.ZaldeLix.Internal.Reactors
{
    /// <summary>
    /// Event data of the Ucs handlers; the event itself carries the news.
    /// </summary>
    public class UcsEventArgs : EventArgs
    {
    }
}
