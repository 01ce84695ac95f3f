/*
 * Selection modes numbered 1 to 15 with no zero member, so default(SelectionMode) matches none of
 * them.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public enum SelectionMode
    {
        Window = 1,
        Crossing = 2,
        Box = 3,
        Last = 4,
        Entity = 5,
        All = 6,
        FencePolyline = 7,
        CrossingPolygon = 8,
        WindowPolygon = 9,
        Pick = 10,
        Every = 11,
        Extents = 12,
        Group = 13,
        Previous = 14,
        Multiple = 15
    }
}
