/*
 * Handler signature that receives the sender and a SelectionRemovedEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void SelectionRemovedEventHandler(object sender, SelectionRemovedEventArgs e);
}
