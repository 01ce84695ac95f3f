/*
 * Powers of two from 1 to 2048 like AddedKeywords, adding AddRemove as the top bit, so Last |
 * Previous gives 384.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public enum SubtractedKeywords
    {
        LastAllGroupPrevious = 1,
        PickImplied = 2,
        All = 4,
        BoxAuto = 8,
        Multiple = 16,
        CrossingCPolygon = 32,
        Fence = 64,
        Last = 128,
        Previous = 256,
        WindowWPolygon = 512,
        Group = 1024,
        AddRemove = 2048
    }
}
