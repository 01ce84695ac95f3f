// Stand-in for the host's drawing database: what kind of quantity a property's value is, which
// tells how it converts between drawing units.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public enum UnitType
    {
        Unitless = 0,
        Distance = 1,
        Angle = 2,
        Area = 4,
        Volume = 8,
        Currency = 16,
        Percentage = 32,
        AngleNotTransformed = 65536
    }
}
