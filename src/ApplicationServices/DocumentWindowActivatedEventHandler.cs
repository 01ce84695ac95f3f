/*
 * Handler signature that receives the sender and a DocumentWindowActivatedEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocumentWindowActivatedEventHandler(object sender, DocumentWindowActivatedEventArgs e);
}
