/*
 * Lower-level palette set that CadPaletteSet wraps. Unlike ICadPaletteSet, it has no listing or
 * disposal, but it has an explicit Destroy that the wrapper calls last.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

internal interface ICadPaletteSetInternal
{
    [NotNull]
    PaletteSetId Id { get; }

    void Show();

    void Hide();

    void SetDockingMode(DockingMode mode);

    void RestoreControlBar(
        PaletteSetPreferredOrientation orientation,
        [NotNull] CadPaletteRect paletteRect);

    [NotNull]
    ICadPalette CreatePalette([NotNull] string name);

    void DeletePalette([NotNull] ICadPalette paletteInternal);

    void SetActivePalette([NotNull] ICadPalette paletteInternal);

    void BringToTop();
    
    void Destroy();
}
