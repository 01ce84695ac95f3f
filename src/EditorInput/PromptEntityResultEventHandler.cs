/*
 * Handler signature that receives the sender and a PromptEntityResultEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PromptEntityResultEventHandler(object sender, PromptEntityResultEventArgs e);
}
