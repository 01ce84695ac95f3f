/*
 * Handler signature that receives the sender and a DocumentDestroyedEventArgs.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocumentDestroyedEventHandler(object sender, DocumentDestroyedEventArgs e);
}
