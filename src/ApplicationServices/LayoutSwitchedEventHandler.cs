/*
 * Handler signature that receives the sender and a LayoutSwitchedEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void LayoutSwitchedEventHandler(object sender, LayoutSwitchedEventArgs e);
}
