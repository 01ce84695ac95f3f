using System;

namespace EvnoTec.ZaldeLix.Internal.Reactors
{
    /// <summary>
    /// Event data of the CuiLoad handlers; the event itself carries the news.
    /// </summary>
    public class CuiLoadEventArgs : EventArgs
    {
    }
}
