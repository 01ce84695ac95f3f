/*
 * Handler signature that receives the sender and a PointMonitorEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void PointMonitorEventHandler(object sender, PointMonitorEventArgs e);
}
