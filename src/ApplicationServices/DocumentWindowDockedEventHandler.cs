/*
 * Handler signature that shares DocumentWindowDockedEventArgs with
 * MultiDocWindowDockedEventHandler.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocumentWindowDockedEventHandler(object sender, DocumentWindowDockedEventArgs e);
}
