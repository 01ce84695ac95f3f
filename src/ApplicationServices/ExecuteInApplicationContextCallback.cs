/*
 * Callback that receives one untyped userData object, which the handler must cast itself.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void ExecuteInApplicationContextCallback(object userData);
}
