/*
 * Handler signature that receives the sender and a DeviceInputEventArgs.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public delegate void DeviceInputEventHandler(object sender, DeviceInputEventArgs e);
}
