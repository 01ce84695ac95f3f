// Stand-in for the host's Colors library: how a color is given.
namespace EvnoTec.ZaldeLix.Colors
{
    public enum ColorMethod
    {
        ByLayer = 192,
        ByBlock = 193,
        ByColor = 194,
        ByAci = 195,
        Foreground = 197,
        None = 200
    }
}
