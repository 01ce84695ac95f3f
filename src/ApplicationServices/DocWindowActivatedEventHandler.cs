/*
 * Handler signature that shares DocumentWindowActivatedEventArgs with the DocumentWindow and
 * MultiDocWindow variants.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocWindowActivatedEventHandler(object sender, DocumentWindowActivatedEventArgs e);
}
