/*
 * Handler signature that receives the sender and a DrawingOpenEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DrawingOpenEventHandler(object sender, DrawingOpenEventArgs e);
}
