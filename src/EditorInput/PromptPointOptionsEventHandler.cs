/*
 * Handler signature that receives the sender and a PromptPointOptionsEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PromptPointOptionsEventHandler(object sender, PromptPointOptionsEventArgs e);
}
