/*
 * Handler signature that receives the sender and a DocumentWindowMovedEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocWindowMovedEventHandler(object sender, DocumentWindowMovedEventArgs e);
}
