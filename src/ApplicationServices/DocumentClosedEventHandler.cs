/*
 * Handler signature that receives the sender and a DocumentClosedEventArgs.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocumentClosedEventHandler(object sender, DocumentClosedEventArgs e);
}
