// Stand-in for the host's drawing database: a point cloud (its runtime class is what the ribbon's
// point-cloud tab tests the selection against).
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class PointCloudEx : Entity
    {
    }
}
