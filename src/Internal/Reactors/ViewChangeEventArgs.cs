using System;

namespace EvnoTec.ZaldeLix.Internal.Reactors
{
    /// <summary>
    /// Event data of the ViewChange handlers; the event itself carries the news.
    /// </summary>
    public class ViewChangeEventArgs : EventArgs
    {
    }
}
