/*
 * Three exclusive pick geometries, with InfiniteLine as the default 0.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public enum PickPointKind
    {
        InfiniteLine = 0,
        Ray = 1,
        LineSegment = 2
    }
}
