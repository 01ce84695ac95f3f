/*
 * Handler signature that uses the same DocumentWindowFloatedEventArgs as the DocumentWindow
 * handler.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void MultiDocWindowFloatedEventHandler(object sender, DocumentWindowFloatedEventArgs e);
}
