/*
 * Handler signature that receives the sender and a PreTranslateMessageEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void PreTranslateMessageEventHandler(object sender, PreTranslateMessageEventArgs e);
}
