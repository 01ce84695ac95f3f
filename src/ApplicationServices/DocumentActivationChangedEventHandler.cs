/*
 * Handler signature that receives the sender and a DocumentActivationChangedEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocumentActivationChangedEventHandler(object sender, DocumentActivationChangedEventArgs e);
}
