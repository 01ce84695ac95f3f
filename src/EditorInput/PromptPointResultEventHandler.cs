/*
 * Handler signature that receives the sender and a PromptPointResultEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PromptPointResultEventHandler(object sender, PromptPointResultEventArgs e);
}
