/*
 * Input options as [Flags] bits combined with |, for example NullResponseAccepted |
 * NoZeroResponseAccepted = 34, and each bit is tested with a bitwise AND.
 */
using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    [Flags]
    public enum UserInputControls
    {
        GovernedByOrthoMode = 1,
        NullResponseAccepted = 2,
        DoNotEchoCancelForCtrlC = 4,
        DoNotUpdateLastPoint = 8,
        NoDwgLimitsChecking = 16,
        NoZeroResponseAccepted = 32,
        NoNegativeResponseAccepted = 64,
        Accept3dCoordinates = 128,
        AcceptMouseUpAsPoint = 256,
        AnyBlankTerminatesInput = 512,
        InitialBlankTerminatesInput = 1024,
        AcceptOtherInputString = 2048,
        GovernedByUCSDetect = 4096,
        NoZDirectionOrtho = 8192,
        /// <summary>
        /// UseBasePointElevation takes 32768, and no member here uses 16384, so that bit alone
        /// prints as a number.
        /// </summary>
        UseBasePointElevation = 32768
    }
}
