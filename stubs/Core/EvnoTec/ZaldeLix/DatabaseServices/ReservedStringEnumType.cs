// Stand-in for the host's drawing database: the names the drawing database reserves (ByLayer,
// ByBlock, Continuous, ...), which Runtime.Utilities.GetReservedString gives.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public enum ReservedStringEnumType
    {
        ByLayer = 0,
        ByBlock = 1,
        None = 2,
        Continuous = 3,
        Standard = 4,
        Normal = 5,
        DefPoints = 6,
        Default = 7,
        Missing = 8,
        ByColor = 9,
        Model = 10,
        Global = 11
    }
}
