/*
 * Disposable palette set handle that can show, hide, dock and place the set, and can create,
 * delete, activate and list its palettes.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

internal interface ICadPaletteSet : IDisposable
{
    [NotNull]
    PaletteSetId Id { get; }

    void Show();

    void Hide();

    void SetDockingMode(DockingMode mode);

    void RestoreControlBar(
        PaletteSetPreferredOrientation orientation,
        [NotNull] CadPaletteRect paletteRect);

    void BringToTop();

    [NotNull, MustUseReturnValue]
    ICadPalette CreatePalette([NotNull] string name);

    /// <summary>
    /// CadPaletteSet throws ArgumentOutOfRangeException for a palette that it did not create or has
    /// already deleted.
    /// </summary>
    void DeletePalette([NotNull] ICadPalette paletteInternal);

    void SetActivePalette([NotNull] ICadPalette cadPalette);

    [Pure, NotNull, ItemNotNull]
    IReadOnlyList<ICadPalette> GetPalettes();
}
