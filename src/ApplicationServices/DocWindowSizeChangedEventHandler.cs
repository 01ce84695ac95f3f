/*
 * Handler signature that shares DocumentWindowSizeChangedEventArgs with
 * MultiDocWindowSizeChangedEventHandler.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocWindowSizeChangedEventHandler(object sender, DocumentWindowSizeChangedEventArgs e);
}
