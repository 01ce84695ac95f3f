// Stand-in for the host's drawing database: the kind of value a dynamic block property holds.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public enum DynamicBlockReferencePropertyUnitsType
    {
        Undefined = 0,
        Angular = 1,
        Distance = 2,
        Area = 3
    }
}
