/*
 * Declares the internal contract for parametric 3D parts. It saves a part entity to a byte array
 * together with its color and transparency, and restores such bytes into a block table record. It
 * also reads variables and sets variable expressions by Guid, and queries geometry, grips, snap
 * points, meshes, area and drawing for a part given by Guid. Storage calls address parts by
 * ObjectId and queries address them by Guid. GetFirstMcPartIdInBlockTableRecord and ConvertId
 * bridge the two kinds of id.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.ParametricModeling
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IMc3DPartsManipulator
    {
        /// <summary>
        /// By the contract annotations, a true result means data and importResult are non-null, and
        /// a false result means both are null, so check the return first.
        /// </summary>
        [MustUseReturnValue]
        [ContractAnnotation("=> true, data : notnull; => false, data : null")]
        [ContractAnnotation("=> true, importResult : notnull; => false, importResult : null")]
        bool Save3DPartToBytes(ObjectId entityId,
            out byte[] data,
            out Color color,
            out Transparency transparency,
            out ParametricModelingImportResult importResult);

        /// <summary>
        /// Hands back the block table record id through an out parameter, unlike the next overload,
        /// which takes the id as input.
        /// </summary>
        [MustUseReturnValue]
        [ContractAnnotation("=> true, importResult: notnull; => false, importResult: null")]
        bool Restore3DPartFromBytes([NotNull] byte[] data,
            out ObjectId blockTableRecordId,
            out ParametricModelingImportResult importResult);

        [MustUseReturnValue]
        [ContractAnnotation("=> true, importResult: notnull; => false, importResult: null")]
        bool Restore3DPartFromBytes([NotNull] byte[] data,
            ObjectId blockTableRecordId,
            out ParametricModelingImportResult importResult);

        [MustUseReturnValue]
        [ContractAnnotation("=> true, variable : notnull; => false, variable : null")]
        bool TryGetVariable(ObjectId blockTableRecordId, Guid variableId, out Variable variable);

        bool TrySetVariableExpression(ObjectId blockTableRecordId, Guid variableId, [NotNull] string expression);

        [MustUseReturnValue]
        [ContractAnnotation("=> true, planarSketch : notnull; => false, planarSketch : null")]
        bool TryGetPlanarSketch(Guid sketchId, out PlanarSketch planarSketch);

        [MustUseReturnValue]
        Guid GetFirstMcPartIdInBlockTableRecord(ObjectId blockTableRecordId);

        [MustUseReturnValue]
        ObjectId ConvertId(Guid partId);

        void RebuildContent(Guid partId);

        void BeginCommandScope();

        void EndCommandScope();

        [MustUseReturnValue]
        [ContractAnnotation("=> true, meshes : notnull; => false, meshes : null")]
        bool TryConvertToMeshes(Guid partId, [ItemNotNull] out IReadOnlyList<Mesh> meshes);

        [MustUseReturnValue]
        [NotNull]
        DbExtents GetGeomExtents(Guid partId);

        /// <summary>
        /// Both point queries are annotated NotNull, so no points is reported as an empty array
        /// rather than null.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        CadPoint3D[] GetGripPoints(Guid partId);

        [MustUseReturnValue]
        [NotNull]
        CadPoint3D[] GetOsnapPoints(Guid partId,
            OsnapMode osnapMode,
            GsMarker gsSelectionMark,
            CadPoint3D pickPoint,
            CadPoint3D lastPoint,
            CadMatrix3D viewXform);

        [MustUseReturnValue]
        bool TryGetSurfaceArea(Guid partId, out double area);

        void WorldDraw([NotNull] IGiWorldDraw giWorldDraw, Guid partId);
    }
}
