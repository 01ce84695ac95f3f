/*
 * Handler signature that receives the sender and a PromptIntegerResultEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PromptIntegerResultEventHandler(object sender, PromptIntegerResultEventArgs e);
}
