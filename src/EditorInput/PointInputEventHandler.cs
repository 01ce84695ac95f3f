/*
 * Handler signature that receives the sender and a PointInputEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PointInputEventHandler(object sender, PointInputEventArgs e);
}
