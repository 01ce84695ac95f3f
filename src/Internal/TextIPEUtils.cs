/*
 * Exposes the upper and lower limits for oblique angle, tracking factor and width scale as static
 * read-only properties. Each is fetched anew from a Module1 function on every read rather than
 * cached.
 */
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.Internal
{
    public class TextIPEUtils
    {
        /// <summary>
        /// A private constructor to prevent the compiler generating a default constructor
        /// </summary>
        private TextIPEUtils()
        {

        }

        public static double MaxmumObliqueAngle
        {
          // Nothing here pairs a maximum with its matching minimum, so callers must not assume the
          // minimum is the smaller value without checking.
          get { return Module1.fyk(); }
        }

        public static double MaxmumTrackingFactor
        {
          get { return Module1.fyj(); }
        }

        public static double MaxmumWidthScale
        {
          get { return Module1.fyi(); }
        }

        public static double MinimumObliqueAngle
        {
          get { return Module1.fyh(); }
        }

        public static double MinimumTrackingFactor
        {
          get { return Module1.fyg(); }
        }

        public static double MinimumWidthScale
        {
          get { return Module1.fyf(); }
        }
    }
}
