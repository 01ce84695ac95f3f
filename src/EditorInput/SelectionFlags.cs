/*
 * Selection options as [Flags] bits where Normal = 0 means none set, for example Duplicates |
 * SubEntities = 10.
 */
using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    [Flags]
    public enum SelectionFlags
    {
        Normal = 0,
        PickPoints = 1,
        Duplicates = 2,
        NestedEntities = 4,
        SubEntities = 8,
        SinglePick = 16,
        PickfirstSet = 32,
        PreviousSet = 64,
        SubSelection = 128,
        Undo = 256,
        FailedPickAuto = 512
    }
}
