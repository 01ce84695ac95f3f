/*
 * Handler signature that receives the sender and a DraggingEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void DraggingEventHandler(object sender, DraggingEventArgs e);
}
