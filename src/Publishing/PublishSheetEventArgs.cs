using System;

namespace EvnoTec.ZaldeLix.Publishing
{
    /// <summary>
    /// The data of the DWF metadata BeginSheet and EndSheet events.
    /// </summary>
    public class PublishSheetEventArgs : EventArgs
    {
    }
}
