// Stand-in for the host's drawing database: the base of the objects drawn in a drawing.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public abstract class Entity
    {
    }
}
