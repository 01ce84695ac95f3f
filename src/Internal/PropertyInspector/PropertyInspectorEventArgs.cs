using System;

namespace EvnoTec.ZaldeLix.Internal.PropertyInspector
{
    /// <summary>
    /// Event data of the property inspector's handlers; the event itself carries the news.
    /// </summary>
    public class PropertyInspectorEventArgs : EventArgs
    {
    }
}
