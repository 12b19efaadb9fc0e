/*
 * Forwards hidden-edge calculations for one entity or an array of entities to an
 * IMcFlattenService, passing a plane point and normal in world coordinates and the id of the block
 * table record that receives the output.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public readonly ref struct McFlattenService
{
    [NotNull]
    private readonly IMcFlattenService _mcFlattenService;

    /// <summary>
    /// Rejects a null service; both calculation methods rely on it being set.
    /// </summary>
    internal McFlattenService([NotNull] IMcFlattenService mcFlattenService)
    {
        Guard.ThrowIf.Argument.IsNull(mcFlattenService);
        _mcFlattenService = mcFlattenService;
    }

    [MustUseReturnValue]
    public bool TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS, CadVector3D planeNormalInWCS, ObjectId entityIdForProjection, ObjectId outBlockTableRecordId) => _mcFlattenService.TryCalculateHiddenEdges(pointOnPlainInWCS, planeNormalInWCS, entityIdForProjection, outBlockTableRecordId);

    [MustUseReturnValue]
    public bool TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS, CadVector3D planeNormalInWCS, ObjectId[] entitiesIdsForProjection, ObjectId outBlockTableRecordId) => _mcFlattenService.TryCalculateHiddenEdges(pointOnPlainInWCS, planeNormalInWCS, entitiesIdsForProjection, outBlockTableRecordId);

    /// <summary>
    /// Empty body; nothing is released.
    /// </summary>
    internal void Dispose()
    {
    }
}
