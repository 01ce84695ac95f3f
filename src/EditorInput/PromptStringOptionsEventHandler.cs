/*
 * Handler signature that receives the sender and a PromptStringOptionsEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PromptStringOptionsEventHandler(object sender, PromptStringOptionsEventArgs e);
}
