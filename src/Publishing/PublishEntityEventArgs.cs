using System;

namespace EvnoTec.ZaldeLix.Publishing
{
    /// <summary>
    /// The data of the DWF metadata BeginEntity and EndEntity events.
    /// </summary>
    public class PublishEntityEventArgs : EventArgs
    {
    }
}
