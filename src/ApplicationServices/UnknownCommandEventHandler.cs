/*
 * Handler signature that receives the sender and an UnknownCommandEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void UnknownCommandEventHandler(object sender, UnknownCommandEventArgs e);
}
