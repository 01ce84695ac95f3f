/*
 * Parameterless void callback, matching the Core OnWpfLoadedHandler signature.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void OnWpfLoadedHandler();
}
