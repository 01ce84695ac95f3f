/*
 * Handler signature that receives the sender and a CommandEventArgs.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void CommandEventHandler(object sender, CommandEventArgs e);
}
