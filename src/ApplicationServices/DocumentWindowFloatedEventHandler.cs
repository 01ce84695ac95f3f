/*
 * Handler signature that shares DocumentWindowFloatedEventArgs with
 * MultiDocWindowFloatedEventHandler.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocumentWindowFloatedEventHandler(object sender, DocumentWindowFloatedEventArgs e);
}
