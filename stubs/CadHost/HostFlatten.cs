// Stand-in for the CAD program's flattening (hidden-line projection): it checks the objects it is given; the
// CAD's hidden-line renderer is not rebuilt, so it declines the projection of the objects it holds.
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging;

namespace CadHost;

internal sealed class HostFlatten(CadHostApplication host) : IMcFlattenService
{
    public bool TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS, CadVector3D planeNormalInWCS, ObjectId entityIdForProjection, ObjectId outBlockTableRecordId) =>
        TryCalculateHiddenEdges(pointOnPlainInWCS, planeNormalInWCS, [entityIdForProjection], outBlockTableRecordId);

    public bool TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS, CadVector3D planeNormalInWCS, ObjectId[] entitiesIdsForProjection, ObjectId outBlockTableRecordId)
    {
        ThrowIf.Argument.IsNull(entitiesIdsForProjection);
        if (planeNormalInWCS == CadVector3D.Zero || entitiesIdsForProjection.Length == 0)
            return false;
        if (!Holds(outBlockTableRecordId, typeof(IDbBlockTableRecord)) || !entitiesIdsForProjection.All(id => Holds(id, typeof(ICadDbEntity))))
            return false;

        host.Logger.Log(LogEventLevel.Warning,
            $"The stand-in CAD has no hidden-line renderer: {entitiesIdsForProjection.Length} entities are not projected into {outBlockTableRecordId}");
        return false;
    }

    private static bool Holds(ObjectId id, Type kind) => HostDatabase.TryFind(id, out var item) && !item.Erased && kind.IsAssignableFrom(item.Kind);
}
