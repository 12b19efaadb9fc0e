/*
 * One palette: its id, window handle, name, keep-focus flag and size, plus a size-change event and
 * explicit destruction.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

internal interface ICadPalette
{
    [NotNull]
    PaletteId Id { get; }

    nint WindowHandle { get; }

    [NotNull]
    string Name { get; set; }

    bool KeepFocus { get; set; }
    
    CadPaletteDimensions Size { get; }

    bool IsAlive { get; }

    void Destroy();

    event EventHandler<CadPaletteDimensionsEventArgs> SizeChanged;
}
