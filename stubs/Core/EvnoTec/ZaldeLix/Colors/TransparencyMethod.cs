// Stand-in for the host's Colors library: how a transparency is given.
namespace EvnoTec.ZaldeLix.Colors
{
    public enum TransparencyMethod
    {
        kByLayer = 0,
        kByBlock = 1,
        kByAlpha = 2,
        kErrorValue = 3
    }
}
