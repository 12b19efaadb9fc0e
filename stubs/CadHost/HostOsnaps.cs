// Stand-in for the CAD program's custom object snaps: the plug-ins' modes wrapped in the gate's internal classes,
// switched on by name, and the snap of a point read: the active modes of the class of the entity under the point
// give their snap points, the point goes to the nearest, and that mode's glyph is placed there and drawn.
using System.Globalization;
using System.Reflection;
using Prisarix.CadInterop;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.ParametricModeling;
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
        var mode = new CustomOsnapModeInternal(customOsnapMode, info, glyph, HostPicking.Descriptor(customOsnapMode.GetType()), descriptor)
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
        var entity = _active.Count == 0 ? null : HostPicking.EntityAt(host, pick);
        var modes = _active.Where(mode => entity != null && HostPicking.IsOf(entity, mode.EntityDescriptor)).ToList();
        if (modes.Count == 0)
            return false;

        var picked = new HostPickedEntity(host, entity);
        GlyphInternal glyph = null;
        var nearest = double.PositiveInfinity;
        foreach (var mode in modes)
        {
            foreach (var candidate in mode.CustomOsnapInfoInternal.GetOsnapPoints(picked, default, pick, host.Console.LastPoint, World))
            {
                if (HostPicking.Distance(candidate, pick) < nearest)
                    (nearest, snapped, glyph) = (HostPicking.Distance(candidate, pick), candidate, mode.GlyphInternal);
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

/// <summary>
/// The picked entity as the gate's custom-entity snap info takes it: a gate entity object whose controller is the
/// stored entity; what a snap does not ask of it throws.
/// </summary>
internal sealed class HostPickedEntity : CadDbEntityBase
{
    internal HostPickedEntity(CadHostApplication host, HostObject entity)
        : base(new CadContext(host.DeserializationReactors, host.MTextCreator, host.OpenService,
            host.Documents, HostUnserved.Create<IMc3DPartsManipulator>(), host.DatabaseProvider, HostUnserved.Create<IMcFlattenService>())) =>
        DbEntityController = HostEntityController.Create(entity);

    private static NotSupportedException Unserved([System.Runtime.CompilerServices.CallerMemberName] string member = null) =>
        new($"The picked entity's {member} is not served by the stand-in CAD");

    protected override bool DoNeedInvalidateGraphicParts() => throw Unserved();
    protected override void InvalidateGraphicParts(GraphicController graphicController) => throw Unserved();
    protected override DrawableAttributes SubSetAttributes() => throw Unserved();
    protected override bool SubWorldDraw(IGiWorldDraw giWorldDraw, GraphicController graphicController) => throw Unserved();
    protected override void SubSetSelectionMarkersToWorld(IGsMarkerController gsMarkerController) => throw Unserved();
    protected override void SubViewportDraw(IGiViewportDraw giViewportDraw, ViewProps viewProps, GraphicController graphicController) => throw Unserved();
    protected override void SubSetSelectionMarkersToViewport(IGsMarkerController gsMarkerController) => throw Unserved();
    protected override void DwgInFields(IDbFiler filer) => throw Unserved();
    protected override void DwgOutFields(IDbFiler filer) => throw Unserved();
    protected override void DxfInFields(IDbFiler filer) => throw Unserved();
    protected override void DxfOutFields(IDbFiler filer) => throw Unserved();
    protected override void SubErase(bool erasing) => throw Unserved();
    protected override bool PreErase(bool erasing) => throw Unserved();
    public override void CopyFrom(ICadDbObject obj) => throw Unserved();
    protected override void SubTransformBy(CadMatrix3D viewXform) => throw Unserved();
    protected override CadPoint3D[] SubGetGripPoints(GraphicController graphicController) => throw Unserved();
    protected override ICustomGripData[] SubGetCustomGripPoints(GraphicController graphicController, double viewUnitSize, int gripSize, CadVector3D viewDirection, int bitFlags) => throw Unserved();
    protected override void SubMoveGripPointsAt(GraphicController graphicController, ICustomGripData[] gripAppData, CadVector3D offset, int bitFlags) => throw Unserved();
    protected override void SubMoveGripPointsAt(int[] indices, CadVector3D offset) => throw Unserved();
    protected override DbExtents SubGetGeomExtents(GraphicController graphicController) => throw Unserved();
    protected override CadPoint3D[] SubGetOsnapPoints(GraphicController graphicController, OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform) => throw Unserved();
    protected override bool SubGetDynamicUCSPE(out GetDynamicUCSPEResult dynamicUCSPEResult, CadPlane viewPlane) => throw Unserved();
    protected override FullSubentityPath[] SubGetSubentityPathsAtGsMarker(SubentityType type, GsMarker gsMark, CadPoint3D pickPoint, CadMatrix3D xform) => throw Unserved();
    protected override GsMarker[] SubGetGsMarkersAtSubentityPath(FullSubentityPath fullSubentityPath) => throw Unserved();
    protected override void SubTransformSubentityPathsBy(FullSubentityPath[] fullSubentityPaths, CadMatrix3D xform) => throw Unserved();
    protected override DbExtents SubGetSubentityPathGeomExtents(FullSubentityPath fullSubentityPath) => throw Unserved();
    protected override void DragStatus(GraphicController graphicController, EntityDragStatus entityDragStatus) => throw Unserved();
    protected override void OnSetLayer(string layerName, bool doSubEntities, bool allowHiddenLayer) => throw Unserved();
}

/// <summary>The controller of a picked entity: each call goes to the member of the same name and parameters of the stored entity.</summary>
public class HostEntityController : DispatchProxy
{
    private HostObject _entity;

    internal static IDbEntityController Create(HostObject entity)
    {
        var controller = Create<IDbEntityController, HostEntityController>();
        ((HostEntityController)(object)controller)._entity = entity;
        return controller;
    }

    protected override object Invoke(MethodInfo method, object[] args)
    {
        var parameters = method.GetParameters().Select(p => p.ParameterType).ToArray();
        var target = _entity.GetType().GetInterfaces().SelectMany(i => i.GetMethods())
                         .FirstOrDefault(m => m.Name == method.Name && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(parameters))
                     ?? throw new NotSupportedException($"{_entity.Kind.Name} has no {method.Name}");
        try
        {
            return target.Invoke(_entity, args);
        }
        catch (TargetInvocationException e) when (e.InnerException != null)
        {
            throw e.InnerException;
        }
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
