/*
 * Handler signature that receives the sender and a DocumentLockModeChangeVetoedEventArgs.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocumentLockModeChangeVetoedEventHandler(object sender, DocumentLockModeChangeVetoedEventArgs e);
}
