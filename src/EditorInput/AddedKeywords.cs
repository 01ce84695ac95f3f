/*
 * Keyword values are distinct powers of two from 1 to 1024, so they combine bitwise, for example
 * All | Fence = 68; without [Flags], ToString prints such a combination as a number.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public enum AddedKeywords
    {
        LastAllPrevious = 1,
        PickImplied = 2,
        All = 4,
        WindowCrossingBoxWPolygonCPolygon = 8,
        Multiple = 16,
        CrossingCPolygon = 32,
        Fence = 64,
        Last = 128,
        Previous = 256,
        WindowWPolygon = 512,
        Group = 1024
    }
}
