/*
 * Handler signature that receives the sender and a BeginExtractionEventArgs.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void BeginExtractionEventHandler(object sender, BeginExtractionEventArgs e);
}
