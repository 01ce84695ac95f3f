/*
 * Handler signature that receives the sender and a SelectionTextInputEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void SelectionTextInputEventHandler(object sender, SelectionTextInputEventArgs e);
}
