/*
 * Handler signature that uses the same DocumentWindowSizeChangedEventArgs as the DocWindow
 * handler.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void MultiDocWindowSizeChangedEventHandler(object sender, DocumentWindowSizeChangedEventArgs e);
}
