// Stand-in for the host's drawing database: a DWF underlay.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class DwfReference : UnderlayReference
    {
    }
}
