/*
 * Handler signature that receives the sender and a PromptDoubleOptionsEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PromptDoubleOptionsEventHandler(object sender, PromptDoubleOptionsEventArgs e);
}
