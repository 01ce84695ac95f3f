// Stand-in for the host's Geometry library: the tolerances used to compare points and vectors.
namespace EvnoTec.ZaldeLix.Geometry
{
    public struct Tolerance
    {
        public Tolerance(double equalVector, double equalPoint)
        {
            EqualVector = equalVector;
            EqualPoint = equalPoint;
        }

        public double EqualVector { get; }
        public double EqualPoint { get; }

        public static Tolerance Global
        {
            get { return new Tolerance(1e-12, 1e-10); }
        }
    }
}
