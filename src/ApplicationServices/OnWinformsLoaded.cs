/*
 * Parameterless void callback that passes no data to or from the handler.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void OnWinformsLoaded();
}
