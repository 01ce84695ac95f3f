/*
 * Handler signature that receives the sender and a SystemVariableChangedEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void SystemVariableChangedEventHandler(object sender, SystemVariableChangedEventArgs e);
}
