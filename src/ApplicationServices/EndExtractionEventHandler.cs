/*
 * Handler signature that receives the sender and an EndExtractionEventArgs.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void EndExtractionEventHandler(object sender, EndExtractionEventArgs e);
}
