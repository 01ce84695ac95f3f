/*
 * Handler signature that receives the sender and a BeginCloseAllEventArgs.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void BeginCloseAllEventHandler(object sender, BeginCloseAllEventArgs e);
}
