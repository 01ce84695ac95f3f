/*
 * Declares a public class with no members, data or behavior.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public class AppLoaderDownloadUtils
    {
    }
}
