/*
 * Handler signature that receives the sender and a PointFilterEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PointFilterEventHandler(object sender, PointFilterEventArgs e);
}
