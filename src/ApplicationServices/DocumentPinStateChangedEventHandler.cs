/*
 * Handler signature that receives the sender and a DocumentPinStateChangedEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void DocumentPinStateChangedEventHandler(object sender, DocumentPinStateChangedEventArgs e);
}
