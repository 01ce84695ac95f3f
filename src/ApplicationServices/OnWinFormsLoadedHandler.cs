/*
 * Parameterless void callback, matching the Core OnWinFormsLoadedHandler signature.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void OnWinFormsLoadedHandler();
}
