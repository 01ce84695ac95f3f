/*
 * Handler signature that receives the sender and a SelectionAddedEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void SelectionAddedEventHandler(object sender, SelectionAddedEventArgs e);
}
