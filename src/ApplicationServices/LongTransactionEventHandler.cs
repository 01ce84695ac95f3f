/*
 * Handler signature that receives the sender and a LongTransactionEventArgs.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void LongTransactionEventHandler(object sender, LongTransactionEventArgs e);
}
