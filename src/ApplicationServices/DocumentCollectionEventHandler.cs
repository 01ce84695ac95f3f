/*
 * Handler signature that receives the sender and a DocumentCollectionEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);
}
