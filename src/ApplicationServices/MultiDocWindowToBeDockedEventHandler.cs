/*
 * Handler signature that uses the same DocumentWindowToBeDockedEventArgs as the DocumentWindow
 * handler.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void MultiDocWindowToBeDockedEventHandler(object sender, DocumentWindowToBeDockedEventArgs e);
}
