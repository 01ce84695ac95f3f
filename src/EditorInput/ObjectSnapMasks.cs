/*
 * Snap modes as [Flags] bits combined with |, so End | Middle | Center gives 7 and each bit is
 * tested with a bitwise AND.
 */
using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    [Flags]
    public enum ObjectSnapMasks
    {
        End = 1,
        Middle = 2,
        Center = 4,
        Node = 8,
        Quadrant = 16,
        Intersection = 32,
        Insertion = 64,
        Perpendicular = 128,
        Tangent = 256,
        Near = 512,
        Quick = 1024,
        ApparentIntersection = 2048,
        Immediate = 65536,
        AllowTangent = 131072,
        DisablePerpendicular = 262144,
        RelativePolar = 1048576,
        NoneOverride = 2097152,
        /// <summary>
        /// RelativeCartesian (524288) is listed last but lies between DisablePerpendicular and
        /// RelativePolar in value.
        /// </summary>
        RelativeCartesian = 524288
    }
}
