using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// Utilities dealing with Lightings in AutoCAD.
    /// </summary>
    public sealed class LightUtil
    {
        /// <summary>
        /// The class holds no state, and the constructor does nothing.
        /// </summary>
        public LightUtil()
        {

        }
    }
}
