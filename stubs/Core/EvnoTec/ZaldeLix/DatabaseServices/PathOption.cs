// Stand-in for the host's drawing database: how a data link stores the path of its source.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public enum PathOption
    {
        eNeverStorePath = 1,
        eAlwaysStorePath = 2,
        eAlwaysStoreAbsPath = 3,
        eParameterIsResolved = 4
    }
}
