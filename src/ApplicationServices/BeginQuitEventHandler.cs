/*
 * Handler signature that receives the sender and a BeginQuitEventArgs.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void BeginQuitEventHandler(object sender, BeginQuitEventArgs e);
}
