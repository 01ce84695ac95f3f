using System;

namespace EvnoTec.ZaldeLix.Internal.Reactors
{
    /// <summary>
    /// Event data of the Workspace handlers; the event itself carries the news.
    /// </summary>
    public class WorkspaceEventArgs : EventArgs
    {
    }
}
