/*
 * Handler signature that receives the sender and a PromptDistanceOptionsEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PromptDistanceOptionsEventHandler(object sender, PromptDistanceOptionsEventArgs e);
}
