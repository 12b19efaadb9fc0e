/*
 * Projects one entity or an array of entities onto a plane given by a WCS point and normal, with
 * an output block table record id; each call returns a success flag that must be used.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    interface IMcFlattenService
    {
        [MustUseReturnValue]
        bool TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS, CadVector3D planeNormalInWCS,
            ObjectId entityIdForProjection, ObjectId outBlockTableRecordId);

        [MustUseReturnValue]
        bool TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS, CadVector3D planeNormalInWCS,
            [NotNull] ObjectId[] entitiesIdsForProjection, ObjectId outBlockTableRecordId);
    }
}
