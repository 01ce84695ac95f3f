/*
 * Handler signature that receives the sender and a TabbedDialogEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void TabbedDialogEventHandler(object sender, TabbedDialogEventArgs e);
}
