/*
 * Callback that receives a palette's new dimensions when its size changes.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

[PublicAPI]
public interface ICadPaletteReactor
{
    void OnSizeChanged(CadPaletteDimensions dimensions);
}
