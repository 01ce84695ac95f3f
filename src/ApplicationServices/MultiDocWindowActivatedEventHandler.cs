/*
 * Handler signature that uses the same DocumentWindowActivatedEventArgs as the DocumentWindow
 * handler.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void MultiDocWindowActivatedEventHandler(object sender, DocumentWindowActivatedEventArgs e);
}
