/*
 * Handler signature that receives the sender and a LayoutSwitchingEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void LayoutSwitchingEventHandler(object sender, LayoutSwitchingEventArgs e);
}
