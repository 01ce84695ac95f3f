// Stand-in for the host's drawing database: what to do when a data link's source file changed.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public enum UpdateAction
    {
        UpdateNone = 0,
        UpdateData = 1,
        UpdateSource = 2
    }
}
