using System;

namespace EvnoTec.ZaldeLix.Publishing
{
    /// <summary>
    /// The data of the publishing events that carry nothing beyond the notification itself
    /// (AboutToEndPublishing, AboutToMoveFile, EndPublish, CancelledOrFailedPublishing).
    /// </summary>
    public class PublishEventArgs : EventArgs
    {
    }
}
