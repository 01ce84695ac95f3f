using System;

namespace EvnoTec.ZaldeLix.Internal.Reactors
{
    /// <summary>
    /// Event data of the ViewResize handlers; the event itself carries the news.
    /// </summary>
    public class ViewResizeEventArgs : EventArgs
    {
    }
}
