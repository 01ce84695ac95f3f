/*
 * Flags that record how a point was obtained; two members are masks that span several single bits.
 */
using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    [Flags]
    public enum PointHistoryBits
    {
        /// <summary>
        /// DidNotPick is 0, so HasFlag(DidNotPick) is always true; test for it with equality
        /// instead.
        /// </summary>
        DidNotPick = 0,
        Tablet = 1,
        NotDigitizer = 2,
        LastPoint = 4,
        Gripped = 8,
        CartSnapped = 16,
        Ortho = 32,
        CyclingPoint = 64,
        ObjectSnapped = 128,
        PolarAngle = 256,
        Aligned = 1024,
        AppFiltered = 2048,
        ForcedPick = 4096,
        UsedPickBox = 8192,
        UsedObjectSnapBox = 16384,
        PickAborted = 32768,
        /// <summary>
        /// PickMask is 57344 = 8192 + 16384 + 32768, so it covers UsedPickBox, UsedObjectSnapBox
        /// and PickAborted.
        /// </summary>
        PickMask = 57344,
        XPending = 65536,
        YPending = 131072,
        ZPending = 262144,
        /// <summary>
        /// CoordinatePending is 458752 = XPending | YPending | ZPending.
        /// </summary>
        CoordinatePending = 458752,
        FromKeyboard = 524288,
        NotInteractive = 1048576
    }
}
