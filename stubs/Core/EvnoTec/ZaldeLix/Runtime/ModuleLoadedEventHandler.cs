// Stand-in for the host's Runtime library: the handler of DynamicLinker.ModuleLoaded.
namespace EvnoTec.ZaldeLix.Runtime
{
    public delegate void ModuleLoadedEventHandler(object sender, DynamicLinkerEventArgs e);
}
