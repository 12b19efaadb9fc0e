/*
 * Turns CAD entities into Mesh values: each TryConvert overload takes one kind of entity and, by
 * its contract annotation, returns true with a non-null mesh or false with a null one. Kinds that
 * are facetted, such as solids, surfaces and regions, also take IFaceterSettings, which the CAD
 * calls back for its deviation values; a block reference instead yields a whole list of meshes.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    interface IEntityToMeshConverter
    {
        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        bool TryConvert([NotNull] ICadDbEntity entity, [NotNull] IFaceterSettings faceterSettings, out Mesh mesh);

        /// <summary>
        /// Face, polygon mesh, polyface mesh and SubD mesh overloads take no faceter settings,
        /// unlike the general, solid, surface and region ones.
        /// </summary>
        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        bool TryConvert([NotNull] IDbFace face, out Mesh mesh);

        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        bool TryConvert([NotNull] IDbPolygonMesh polygonMesh, out Mesh mesh);

        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        bool TryConvert([NotNull] IDbPolyFaceMesh polyFaceMesh, out Mesh mesh);

        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        bool TryConvert([NotNull] IDb3DSolid solid, [NotNull] IFaceterSettings faceterSettings, out Mesh mesh);

        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        bool TryConvert([NotNull] IDbSurface surface, [NotNull] IFaceterSettings faceterSettings, out Mesh mesh);

        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        bool TryConvert([NotNull] IDbRegion region, [NotNull] IFaceterSettings faceterSettings, out Mesh mesh);

        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        bool TryConvert([NotNull] IDbSubDMesh subDMesh, out Mesh mesh);

        /// <summary>
        /// Unlike the TryConvert overloads it gives no success flag; the list and each mesh in it
        /// are annotated non-null.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        IReadOnlyList<Mesh> Convert([NotNull] IDbBlockReference blockReference, [NotNull] IFaceterSettings faceterSettings);
    }
}
