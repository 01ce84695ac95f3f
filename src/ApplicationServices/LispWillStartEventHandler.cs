/*
 * Handler signature that receives the sender and a LispWillStartEventArgs.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void LispWillStartEventHandler(object sender, LispWillStartEventArgs e);
}
