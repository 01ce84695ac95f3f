/*
 * Handler signature that receives the sender and a ModelessOperationEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void ModelessOperationEventHandler(object sender, ModelessOperationEventArgs e);
}
