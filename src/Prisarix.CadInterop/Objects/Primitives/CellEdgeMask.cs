/*
 * Cell edge bits, going clockwise from the top; all four together give 15.
 */
using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
[Flags]
public enum CellEdgeMask
{
    TopMask = 1,
    RightMask = 2,
    BottomMask = 4,
    LeftMask = 8
}
