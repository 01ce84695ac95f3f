// Stand-in for the host's Runtime library: the names the drawing database reserves. The host's
// language is English, so the local and the global names are the same.
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Runtime
{
    public static class Utilities
    {
        public static string GetReservedString(ReservedStringEnumType reservedType, bool getLocalized)
        {
            switch (reservedType)
            {
                case ReservedStringEnumType.ByLayer: return "ByLayer";
                case ReservedStringEnumType.ByBlock: return "ByBlock";
                case ReservedStringEnumType.None: return "None";
                case ReservedStringEnumType.Continuous: return "Continuous";
                case ReservedStringEnumType.Standard: return "Standard";
                case ReservedStringEnumType.Normal: return "Normal";
                case ReservedStringEnumType.DefPoints: return "Defpoints";
                case ReservedStringEnumType.Default: return "Default";
                case ReservedStringEnumType.Missing: return "Missing";
                case ReservedStringEnumType.ByColor: return "ByColor";
                case ReservedStringEnumType.Model: return "Model";
                case ReservedStringEnumType.Global: return "Global";
                default: throw new Exception(ErrorStatus.InvalidInput);
            }
        }
    }
}
