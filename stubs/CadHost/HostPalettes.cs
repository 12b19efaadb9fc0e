// Stand-in for the CAD program's palette windows: palette sets and their palettes keep their state (shown,
// docking, restored bar, z-order, names, keep-focus, size, window handle); a typed command lists them, and one
// resizes a palette as a user dragging its border does, which the palette's size reactors hear.
using System.Globalization;
using System.Runtime.CompilerServices;
using Prisarix.CadInterop.CadPalettes;

namespace CadHost;

internal sealed class HostPaletteSets : ICadPaletteSetFactory
{
    private static readonly ConditionalWeakTable<CadHostApplication, HostPaletteSets> OfHost = new();
    private static long _lastWindow;
    private readonly CadHostApplication _host;
    private readonly List<HostPaletteSet> _sets = new();

    internal HostPaletteSets(CadHostApplication host)
    {
        _host = host;
        OfHost.AddOrUpdate(host, this);
    }

    public ICadPaletteSet CreatePaletteSet(Guid guid, string name, CadPaletteSetParameters parameters)
    {
        ThrowIf.Argument.IsNull(name);
        ThrowIf.Argument.IsNull(parameters);
        var set = new HostPaletteSet(this, guid, name, parameters);
        _sets.Add(set);
        return new CadPaletteSet(set);
    }

    /// <summary>A new window of the stand-in CAD: a handle no other window has.</summary>
    internal static nint NewWindow() => (nint)Interlocked.Increment(ref _lastWindow);

    internal void BringToTop(HostPaletteSet set)
    {
        _sets.Remove(set);
        _sets.Add(set);
    }

    internal void Destroyed(HostPaletteSet set) => _sets.Remove(set);

    /// <summary>Lists the palette sets, the topmost last, with their palettes.</summary>
    internal static void List(CadHostApplication host)
    {
        var output = host.Output;
        foreach (var set in OfHost.GetValue(host, _ => throw new InvalidOperationException("The host has no palettes"))._sets)
        {
            output.WriteLine($"Palette set {set.Name}: {(set.Visible ? "shown" : "hidden")}, docking {set.Docking}, " +
                             $"bar {set.Orientation} {set.Bar.Left},{set.Bar.Top},{set.Bar.Right},{set.Bar.Bottom}");
            foreach (var palette in set.Palettes)
            {
                output.WriteLine($"  {palette.Name} {palette.Size.Width}x{palette.Size.Height}" +
                                 $"{(palette.KeepFocus ? " keep-focus" : "")}{(palette == set.Active ? " active" : "")}");
            }
        }
    }

    /// <summary>Resizes a palette, found by its name, to the width and height read.</summary>
    internal static void Resize(CadHostApplication host)
    {
        var sets = OfHost.GetValue(host, _ => throw new InvalidOperationException("The host has no palettes"));
        var name = host.Console.Ask("Palette:");
        var palette = sets._sets.SelectMany(set => set.Palettes).FirstOrDefault(p => p.Name == name)
                      ?? throw new ArgumentException($"No palette {name}");
        var size = host.Console.Ask("Width,height:")?.Split(',');
        if (size is not { Length: 2 } || !int.TryParse(size[0], NumberStyles.None, CultureInfo.InvariantCulture, out var width) ||
            !int.TryParse(size[1], NumberStyles.None, CultureInfo.InvariantCulture, out var height))
            throw new ArgumentException("A size is a width and a height");

        palette.Resize(width, height);
    }
}

internal sealed class HostPaletteSet(HostPaletteSets sets, Guid guid, string name, CadPaletteSetParameters parameters) : ICadPaletteSetInternal
{
    private readonly List<HostPalette> _palettes = new();

    public PaletteSetId Id { get; } = new();

    internal Guid Guid { get; } = guid;

    internal string Name { get; } = name;

    internal bool Visible { get; private set; }

    internal DockingMode Docking { get; private set; }

    internal PaletteSetPreferredOrientation Orientation { get; private set; }

    internal CadPaletteRect Bar { get; private set; } = CadPaletteRect.CreateDefault();

    internal HostPalette Active { get; private set; }

    internal IReadOnlyList<HostPalette> Palettes => _palettes;

    public void Show() => Visible = true;

    public void Hide() => Visible = false;

    public void SetDockingMode(DockingMode mode) => Docking = mode;

    public void RestoreControlBar(PaletteSetPreferredOrientation orientation, CadPaletteRect paletteRect)
    {
        ThrowIf.Argument.IsNull(paletteRect);
        Orientation = orientation;
        Bar = paletteRect;
    }

    public ICadPalette CreatePalette(string name)
    {
        ThrowIf.Argument.IsNull(name);
        var palette = new HostPalette(name, new CadPaletteDimensions(parameters.Height, parameters.Width));
        _palettes.Add(palette);
        Active ??= palette;
        return palette;
    }

    public void DeletePalette(ICadPalette paletteInternal)
    {
        ThrowIf.Argument.IsNull(paletteInternal);
        if (!_palettes.Remove(Own(paletteInternal)))
            throw new ArgumentException($"The palette set {Name} has no palette {paletteInternal.Name}");
        if (Active == paletteInternal)
            Active = _palettes.FirstOrDefault();
    }

    public void SetActivePalette(ICadPalette paletteInternal)
    {
        ThrowIf.Argument.IsNull(paletteInternal);
        var palette = Own(paletteInternal);
        Active = _palettes.Contains(palette) ? palette : throw new ArgumentException($"The palette set {Name} has no palette {palette.Name}");
    }

    public void BringToTop() => sets.BringToTop(this);

    public void Destroy()
    {
        foreach (var palette in _palettes)
            palette.Destroy();
        _palettes.Clear();
        sets.Destroyed(this);
    }

    private static HostPalette Own(ICadPalette palette) =>
        palette as HostPalette ?? throw new ArgumentException("The palette is not a palette of the stand-in CAD");
}

internal sealed class HostPalette(string name, CadPaletteDimensions size) : ICadPalette
{
    public PaletteId Id { get; } = new();

    public nint WindowHandle { get; private set; } = HostPaletteSets.NewWindow();

    public string Name { get; set; } = name;

    public bool KeepFocus { get; set; }

    public CadPaletteDimensions Size { get; private set; } = size;

    public bool IsAlive => WindowHandle != 0;

    public event EventHandler<CadPaletteDimensionsEventArgs> SizeChanged;

    public void Destroy() => WindowHandle = 0;

    /// <summary>The palette's window gets a new size: the host tells whoever listens to the palette.</summary>
    internal void Resize(int width, int height)
    {
        if (!IsAlive)
            throw new InvalidOperationException($"The palette {Name} is destroyed");
        Size = new CadPaletteDimensions(height, width);
        SizeChanged?.Invoke(this, new CadPaletteDimensionsEventArgs(Size));
    }
}
