/*
 * Handler signature that receives the sender and a DocumentBeginCloseEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocumentBeginCloseEventHandler(object sender, DocumentBeginCloseEventArgs e);
}
