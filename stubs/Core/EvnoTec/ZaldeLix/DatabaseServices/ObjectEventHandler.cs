// Stand-in for the host's DatabaseServices library: the handler of a database object's notification.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);
}
