// Stand-in for the host's drawing database: the kinds of subentity.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public enum SubentityType
    {
        Null = 0,
        Face = 1,
        Edge = 2,
        Vertex = 3
    }
}
