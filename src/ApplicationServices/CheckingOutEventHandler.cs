/*
 * Handler signature that receives the sender and a CheckingOutEventArgs.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void CheckingOutEventHandler(object sender, CheckingOutEventArgs e);
}
