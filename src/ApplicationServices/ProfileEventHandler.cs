/*
 * Handler signature that receives the sender and a ProfileEventArgs.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public delegate void ProfileEventHandler(object sender, ProfileEventArgs e);
}
