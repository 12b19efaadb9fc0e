/*
 * Wraps an ICadPaletteSetInternal and records each palette created through it, so deletion and
 * disposal cover only palettes it owns. Each public member first checks that the wrapper is not
 * disposed, then forwards to the wrapped set. A palette enters the record in CreatePalette and
 * leaves it in DeletePalette. On disposal, every palette still recorded is destroyed first and the
 * wrapped set last.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

[UsedImplicitly]
internal sealed class CadPaletteSet : Disposable, ICadPaletteSet
{
    [NotNull]
    private readonly ICadPaletteSetInternal _paletteSet;

    /// <summary>
    /// Holds the palettes created here and not yet deleted; because it is a hash set, each palette
    /// is stored once.
    /// </summary>
    [NotNull, ItemNotNull]
    private readonly HashSet<ICadPalette> _palettes = new();

    internal CadPaletteSet([NotNull] ICadPaletteSetInternal paletteSet)
    {
        Guard.ThrowIf.Argument.IsNull(paletteSet);
        _paletteSet = paletteSet;
    }

    public PaletteSetId Id
    {
        get
        {
            ThrowIfDisposed();
            return _paletteSet.Id;
        }
    }

    public void Show()
    {
        ThrowIfDisposed();
        _paletteSet.Show();
    }

    public void Hide()
    {
        ThrowIfDisposed();
        _paletteSet.Hide();
    }

    public void SetDockingMode(DockingMode mode)
    {
        ThrowIfDisposed();
        _paletteSet.SetDockingMode(mode);
    }

    public void RestoreControlBar(
        PaletteSetPreferredOrientation orientation,
        CadPaletteRect paletteRect)
    {
        ThrowIfDisposed();
        _paletteSet.RestoreControlBar(orientation, paletteRect);
    }

    public void BringToTop()
    {
        ThrowIfDisposed();
        _paletteSet.BringToTop();
    }

    public ICadPalette CreatePalette(string name)
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Argument.IsNull(name);
        ICadPalette palette = _paletteSet.CreatePalette(name);
        _palettes.Add(palette);
        return palette;
    }

    public void DeletePalette(ICadPalette palette)
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Argument.IsNull(palette);
        // A palette that is not in the record, for example one already deleted, is rejected before
        // anything else is touched.
        if (!_palettes.Remove(palette))
        {
            throw new ArgumentOutOfRangeException(nameof(palette));
        }

        try
        {
            // The underlying delete runs only for a live palette, and the finally block destroys
            // the palette even if that delete throws.
            if (palette.IsAlive)
            {
                _paletteSet.DeletePalette(palette);
            }
        }
        finally
        {
            palette.Destroy();
        }
    }

    public void SetActivePalette(ICadPalette cadPalette)
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Argument.IsNull(cadPalette);
        _paletteSet.SetActivePalette(cadPalette);
    }

    public IReadOnlyList<ICadPalette> GetPalettes()
    {
        ThrowIfDisposed();
        // Returns a copy, so later creates or deletes do not change a list the caller already
        // holds.
        return _palettes.ToList();
    }

    protected override void FreeUnmanagedResources()
    {
        foreach (ICadPalette palette in _palettes)
        {
            palette.Destroy();
        }

        _paletteSet.Destroy();
    }
}
