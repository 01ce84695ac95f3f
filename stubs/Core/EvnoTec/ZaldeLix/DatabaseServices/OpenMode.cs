// Stand-in for the host's drawing database: how an object is opened.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1,
        ForNotify = 2
    }
}
