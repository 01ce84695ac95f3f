// Stand-in for the host's drawing database: a long transaction (check-out of objects for editing).
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class LongTransaction
    {
    }
}
