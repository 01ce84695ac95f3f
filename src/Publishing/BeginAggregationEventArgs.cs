using System;

namespace EvnoTec.ZaldeLix.Publishing
{
    /// <summary>
    /// The data of the BeginAggregation event, raised before the published sheets are gathered into
    /// one output.
    /// </summary>
    public class BeginAggregationEventArgs : EventArgs
    {
    }
}
