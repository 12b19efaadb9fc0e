/*
 * Immutable rectangle given by its four edge coordinates, with an all-zero default, used when
 * restoring a palette set's control bar.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

[PublicAPI]
public sealed class CadPaletteRect
{
    public int Left { get; }

    public int Top { get; }

    public int Right { get; }

    public int Bottom { get; }

    public CadPaletteRect(int left, int top, int right, int bottom)
    {
        Left = left;
        Top = top;
        Right = right;
        Bottom = bottom;
    }

    [NotNull]
    public static CadPaletteRect CreateDefault() => new(0, 0, 0, 0);
}
