/*
 * Handler signature that receives the sender and a PromptDoubleResultEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PromptDoubleResultEventHandler(object sender, PromptDoubleResultEventArgs e);
}
