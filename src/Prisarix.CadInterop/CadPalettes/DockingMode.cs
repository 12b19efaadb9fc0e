/*
 * Edge bits that can be combined; for example, Left | Right gives 0x5.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

[Flags]
[PublicAPI]
public enum DockingMode
{
    Left = 0x1,

    Top = 0x2,

    Right = 0x4,

    Bottom = 0x8
}
