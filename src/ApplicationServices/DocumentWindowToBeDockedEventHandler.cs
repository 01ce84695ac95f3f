/*
 * Handler signature that shares DocumentWindowToBeDockedEventArgs with
 * MultiDocWindowToBeDockedEventHandler.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocumentWindowToBeDockedEventHandler(object sender, DocumentWindowToBeDockedEventArgs e);
}
