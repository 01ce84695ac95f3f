/*
 * Handler signature that receives the sender and a PromptStringResultEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PromptStringResultEventHandler(object sender, PromptStringResultEventArgs e);
}
