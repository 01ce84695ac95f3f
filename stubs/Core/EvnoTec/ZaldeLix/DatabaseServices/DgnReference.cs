// Stand-in for the host's drawing database: a DGN underlay.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class DgnReference : UnderlayReference
    {
    }
}
