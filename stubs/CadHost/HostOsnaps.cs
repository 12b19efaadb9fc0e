// Stand-in for the CAD program's custom object snaps: the plug-ins' modes wrapped in the gate's internal classes,
// switched on by name, and the snap of a point read: the active modes of the class of the plug-in's custom entity
// under the point give its snap points, the point goes to the nearest, and that mode's glyph is placed there and drawn.
using System.Globalization;
using Prisarix.CadInterop;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace CadHost;

internal sealed class HostOsnaps(CadHostApplication host) : ICustomOsnapManager, ICustomOsnapActivator
{
    /// <summary>The stand-in has no view: points are in world coordinates.</summary>
    private static readonly CadMatrix3D World = new(CadPoint3D.Zero, new CadVector3D(1, 0, 0), new CadVector3D(0, 1, 0), new CadVector3D(0, 0, 1));

    private static long _lastNative;
    private readonly List<(ICustomOsnapMode Mode, CustomOsnapModeInternal Internal)> _modes = new();
    private readonly HashSet<CustomOsnapModeInternal> _active = new();

    public void AddCustomOsnapMode(CadObjectDescriptor descriptor, ICustomOsnapMode customOsnapMode)
    {
        ThrowIf.Argument.IsNull(descriptor);
        ThrowIf.Argument.IsNull(customOsnapMode);
        var info = new CustomOsnapInfoInternal(host.Provider, customOsnapMode.CustomOsnapInfo, host.Logger) { NativeInstance = NewNative() };
        var glyph = new GlyphInternal(host.Provider, customOsnapMode.Glyph, host.Logger) { NativeInstance = NewNative() };
        var mode = new CustomOsnapModeInternal(customOsnapMode, info, glyph, new CadObjectDescriptor(NewNative()), descriptor)
        {
            NativeInstance = NewNative(),
        };
        if (_modes.Any(m => m.Mode == customOsnapMode || m.Internal.Name == mode.Name))
            throw new ArgumentException($"A custom object snap mode {mode.Name} is added already", nameof(customOsnapMode));
        _modes.Add((customOsnapMode, mode));
    }

    public void RemoveCustomOsnapMode(ICustomOsnapMode customOsnapMode)
    {
        ThrowIf.Argument.IsNull(customOsnapMode);
        var index = _modes.FindIndex(m => m.Mode == customOsnapMode);
        if (index < 0)
            throw new ArgumentException("The custom object snap mode is not added", nameof(customOsnapMode));
        _active.Remove(_modes[index].Internal);
        _modes.RemoveAt(index);
    }

    public void ActivateOsnapMode(string mode) => _active.Add(Named(mode));

    public void DeactivateOsnapMode(string mode) => _active.Remove(Named(mode));

    private CustomOsnapModeInternal Named(string mode)
    {
        ThrowIf.Argument.IsNull(mode);
        return _modes.Select(m => m.Internal).FirstOrDefault(m => m.Name == mode)
               ?? throw new ArgumentException($"No custom object snap mode {mode}", nameof(mode));
    }

    private static nint NewNative() => (nint)Interlocked.Increment(ref _lastNative);

    /// <summary>Snaps a point read from the command line, when a custom mode is active and gives points for the entity under it.</summary>
    internal static void Snap(CadHostApplication host, ref CadPoint3D point, ref MonitorData monitorData)
    {
        if (host.Provider.CadEnvironment.CustomOsnapManager is HostOsnaps osnaps && osnaps.TrySnap(point, out var snapped, out var entity))
        {
            point = snapped;
            monitorData = new MonitorData(PointHistory.Osnapped, snapped, [entity]);
        }
    }

    private bool TrySnap(CadPoint3D pick, out CadPoint3D snapped, out ObjectId entityId)
    {
        snapped = pick;
        entityId = ObjectId.Null;
        var entity = _active.Count == 0 ? null : HostSelectionSetManager.EntitiesAt(host.Documents.Active, pick, HostSelectionSetManager.Aperture)
            .Select(HostDatabase.Find).FirstOrDefault();
        var modes = _active.Where(mode => entity != null && HostCustomObjects.Current.IsOf(entity, mode.EntityDescriptor)).ToList();
        if (modes.Count == 0)
            return false;

        var picked = (CadDbEntityBase)HostCustomObjects.InstanceOf(entity);
        GlyphInternal glyph = null;
        var nearest = double.PositiveInfinity;
        foreach (var mode in modes)
        {
            foreach (var candidate in mode.CustomOsnapInfoInternal.GetOsnapPoints(picked, default, pick, host.Console.LastPoint, World))
            {
                var distance = HostConsole.Distance(candidate, pick);
                if (distance < nearest)
                    (nearest, snapped, glyph) = (distance, candidate, mode.GlyphInternal);
            }
        }

        if (glyph == null)
            return false;

        glyph.SetLocation(snapped);
        glyph.SubViewportDraw(new HostViewportDraw());
        host.Output.WriteLine(string.Create(CultureInfo.InvariantCulture, $"Snapped to {snapped.X},{snapped.Y},{snapped.Z}"));
        entityId = entity.Id;
        return true;
    }
}

/// <summary>The view a glyph is drawn in: the stand-in has no renderer, so the drawing asks nothing of it it could show.</summary>
internal sealed class HostViewportDraw : IGiViewportDraw
{
    public IGiViewportGeometry ViewportGeometry() => new HostViewportGeometry();

    public IGiViewport Viewport() => HostUnserved.Create<IGiViewport>();

    public IGiSubEntityTraits SubEntityTraits() => HostUnserved.Create<IGiSubEntityTraits>();

    public IGiContext Context() => HostUnserved.Create<IGiContext>();

    private sealed class HostViewportGeometry : IGiViewportGeometry;
}
