/*
 * Id-based palette operations. A palette set is created from a GUID, a name and parameters, and
 * after that it is addressed only by its PaletteSetId. Each palette is addressed by its PaletteId.
 * Palettes are created inside a set together with a focus adviser, and size changes are reported
 * through reactors that are added and removed for each palette.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface ICadPaletteManager
{
    [MustUseReturnValue, NotNull]
    PaletteSetId CreatePaletteSet(Guid guid, [NotNull] string name, [NotNull] CadPaletteSetParameters parameters);

    void Show([NotNull] PaletteSetId paletteSetId);

    void Hide([NotNull] PaletteSetId paletteSetId);

    void SetDockingMode([NotNull] PaletteSetId paletteSetId, DockingMode mode);

    void RestoreControlBar(
        [NotNull] PaletteSetId paletteSetId, 
        PaletteSetPreferredOrientation orientation,
        [NotNull] CadPaletteRect paletteRect);

    void BringToTop([NotNull] PaletteSetId paletteSetId);

    [MustUseReturnValue, NotNull]
    PaletteId CreatePalette(
        [NotNull] PaletteSetId paletteSetId, 
        [NotNull] string name, 
        [NotNull] ICadPaletteFocusAdviser focusAdviser);

    void DeletePalette([NotNull] PaletteSetId paletteSetId, [NotNull] PaletteId paletteId);

    void SetActivePalette([NotNull] PaletteSetId paletteSetId, [NotNull] PaletteId paletteId);

    /// <summary>
    /// Gives the ids of the palettes that belong to the given set.
    /// </summary>
    [Pure, NotNull, ItemNotNull]
    IReadOnlyList<PaletteId> GetPalettes([NotNull] PaletteSetId paletteSetId);
    
    [MustUseReturnValue]
    nint GetWindowHandle([NotNull] PaletteId paletteId);

    [MustUseReturnValue, NotNull]
    string GetName([NotNull] PaletteId paletteId);
    
    void SetName([NotNull] PaletteId paletteId, [NotNull] string name);
    
    [MustUseReturnValue]
    bool GetKeepFocus([NotNull] PaletteId paletteId);

    void SetKeepFocus([NotNull] PaletteId paletteId, bool keepFocus);
    
    [MustUseReturnValue]
    CadPaletteDimensions GetSize([NotNull] PaletteId paletteId);

    /// <summary>
    /// Pairs with RemoveReactor, which takes the same palette id and reactor to undo the
    /// registration.
    /// </summary>
    void AddReactor([NotNull] PaletteId paletteId, [NotNull] ICadPaletteReactor paletteReactor);
    
    void RemoveReactor([NotNull] PaletteId paletteId, [NotNull] ICadPaletteReactor paletteReactor);
}
