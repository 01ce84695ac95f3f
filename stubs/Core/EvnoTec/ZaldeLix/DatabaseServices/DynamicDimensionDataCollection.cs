// Stand-in for the host's drawing database: the dynamic dimensions a jig offers.
using System.Collections.ObjectModel;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class DynamicDimensionDataCollection : Collection<DynamicDimensionData>
    {
    }
}
