using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    ///   Class TableUtilities
    /// </summary>
    public sealed class TableUtilities
    {
        /// <summary>
        ///   Class TableUtilities constructor
        /// </summary>
        public TableUtilities()
        {
        }
    }
}
