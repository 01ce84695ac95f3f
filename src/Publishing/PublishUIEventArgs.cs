using System;

namespace EvnoTec.ZaldeLix.Publishing
{
    /// <summary>
    /// The data of the InitPublishOptionsDialog event.
    /// </summary>
    public class PublishUIEventArgs : EventArgs
    {
    }
}
