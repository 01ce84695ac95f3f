/*
 * Handler signature that receives the sender and a DraggingEndedEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void DraggingEndedEventHandler(object sender, DraggingEndedEventArgs e);
}
