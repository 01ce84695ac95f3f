// Stand-in for the host's drawing database: the state of a section object.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public enum SectionState
    {
        Plane = 1,
        Boundary = 2,
        Volume = 4
    }
}
