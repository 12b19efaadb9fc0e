/*
 * Preferred side for a palette set, using the same bit values as DockingMode.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

[PublicAPI]
public enum PaletteSetPreferredOrientation
{
    Left = 0x1,

    Top = 0x2,

    Right = 0x4,

    Bottom = 0x8
}
