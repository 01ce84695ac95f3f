/*
 * Handler signature that receives the sender and a RolloverEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void RolloverEventHandler(object sender, RolloverEventArgs e);
}
