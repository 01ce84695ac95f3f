/*
 * A type with no members whose private constructor blocks creating instances.
 */
namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPlHostAppServices")]
    public sealed class HostAppServices
    {
        private HostAppServices()
        { }
    }
}
