/*
 * Handler signature that receives the sender and a PromptSelectionResultEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PromptSelectionResultEventHandler(object sender, PromptSelectionResultEventArgs e);
}
