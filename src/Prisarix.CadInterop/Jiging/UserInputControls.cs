/*
 * Bit flags that tune how user input is accepted during a jig; each member is a distinct power of
 * two from 0x1 to 0x10000, so options combine with |.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Jiging;

/// <summary>
/// No member is zero, so the default value has no name; for example NullResponseAccepted |
/// NoZeroResponseAccepted | NoNegativeResponseAccepted is 0x02 + 0x20 + 0x40 = 0x62.
/// </summary>
[PublicAPI, Flags]
public enum UserInputControls
{
    GovernedByOrthoMode            = 0x00001,
    NullResponseAccepted           = 0x00002,
    DontEchoCancelForCtrlC         = 0x00004,
    DontUpdateLastPoint            = 0x00008,
    NoDwgLimitsChecking            = 0x00010,
    NoZeroResponseAccepted         = 0x00020,
    NoNegativeResponseAccepted     = 0x00040,
    Accept3DCoordinates            = 0x00080,
    AcceptMouseUpAsPoint           = 0x00100,
    AnyBlankTerminatesInput        = 0x00200,
    InitialBlankTerminatesInput    = 0x00400,
    AcceptOtherInputString         = 0x00800,
    GovernedByUcsDetect            = 0x01000,
    NoZDirectionOrtho              = 0x02000,
    ImpliedFaceForUcsChange        = 0x04000,
    UseBasePointElevation          = 0x08000,
    DisableDirectDistanceInput     = 0x10000
}
