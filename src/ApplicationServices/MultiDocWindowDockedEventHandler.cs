/*
 * Handler signature that uses the same DocumentWindowDockedEventArgs as the DocumentWindow
 * handler.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void MultiDocWindowDockedEventHandler(object sender, DocumentWindowDockedEventArgs e);
}
