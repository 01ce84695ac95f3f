/*
 * Declares a plane type with no fields, whose explicit static and public constructors are both
 * empty, so its instances carry no state.
 */
namespace EvnoTec.ZaldeLix.Windows.Data
{
    using EvnoTec.ZaldeLix.ApplicationServices;
    using EvnoTec.ZaldeLix.DatabaseServices;
    using EvnoTec.ZaldeLix.Runtime;
    using EvnoTec.ZaldeLix.Geometry;

    public class StandardUcsPlane
    {
        static StandardUcsPlane()
        {
        }

        public StandardUcsPlane()
        {
        }
    }
}
