/*
 * Handler signature that receives the sender and a PromptNestedEntityResultEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PromptNestedEntityResultEventHandler(object sender, PromptNestedEntityResultEventArgs e);
}
