/*
 * Handler signature that receives the sender and a FloatingFrameDestoryedEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void FloatingFrameDestoryedEventHandler(object sender, FloatingFrameDestoryedEventArgs e);
}
