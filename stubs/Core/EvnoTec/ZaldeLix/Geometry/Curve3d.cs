// Stand-in for the host's Geometry library: the base of curves in 3D space.
namespace EvnoTec.ZaldeLix.Geometry
{
    public abstract class Curve3d
    {
        protected Curve3d()
        {
        }
    }
}
