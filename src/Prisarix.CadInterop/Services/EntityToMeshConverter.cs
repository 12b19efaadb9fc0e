/*
 * Validates arguments and forwards each conversion request to an IEntityToMeshConverter, turning
 * CAD database entities into meshes. Each of the eight TryConvert overloads null-checks its
 * arguments and returns the wrapped converter's result and out mesh unchanged. The compiler picks
 * an overload from the static type of the argument, so the same object may reach a different
 * overload depending on how it is typed at the call site. The general entity, solid, surface,
 * region and block reference paths need faceter settings; the face, polygon mesh, polyface mesh
 * and subdivision mesh paths do not. The struct holds only the wrapped converter, so Dispose has
 * nothing to release.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    [PublicAPI]
    public readonly ref struct EntityToMeshConverter
    {
        [NotNull]
        private readonly IEntityToMeshConverter _entityToMeshConverter;

        internal EntityToMeshConverter([NotNull] IEntityToMeshConverter entityToMeshConverter)
        {
            Guard.ThrowIf.Argument.IsNull(entityToMeshConverter, nameof(entityToMeshConverter));
            _entityToMeshConverter = entityToMeshConverter;
        }


        /// <summary>
        /// Entry point for any entity typed only as ICadDbEntity; both the entity and the settings
        /// are checked before forwarding.
        /// </summary>
        [Pure]
        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        public bool TryConvert(ICadDbEntity entity, IFaceterSettings faceterSettings, out Mesh? mesh)
        {
            Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));
            Guard.ThrowIf.Argument.IsNull(faceterSettings, nameof(faceterSettings));
            return _entityToMeshConverter.TryConvert(entity, faceterSettings, out mesh);
        }
        
        
        [Pure]
        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        public bool TryConvert(IDbFace face, out Mesh? mesh)
        {
            Guard.ThrowIf.Argument.IsNull(face, nameof(face));
            return _entityToMeshConverter.TryConvert(face, out mesh);
        }
        


        [Pure]
        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        public bool TryConvert(IDbPolygonMesh polygonMesh, out Mesh? mesh)
        {
            Guard.ThrowIf.Argument.IsNull(polygonMesh, nameof(polygonMesh));
            return _entityToMeshConverter.TryConvert(polygonMesh, out mesh);
        }


        [Pure]
        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        public bool TryConvert(IDbPolyFaceMesh polyFaceMesh, out Mesh? mesh)
        {
            Guard.ThrowIf.Argument.IsNull(polyFaceMesh, nameof(polyFaceMesh));
            return _entityToMeshConverter.TryConvert(polyFaceMesh, out mesh);
        }


        [Pure]
        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        public bool TryConvert(IDb3DSolid solid, IFaceterSettings faceterSettings, out Mesh? mesh)
        {
            Guard.ThrowIf.Argument.IsNull(solid, nameof(solid));
            Guard.ThrowIf.Argument.IsNull(faceterSettings, nameof(faceterSettings));
            return _entityToMeshConverter.TryConvert(solid, faceterSettings, out mesh);
        }


        [Pure]
        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        public bool TryConvert(IDbSurface surface, IFaceterSettings faceterSettings, out Mesh? mesh)
        {
            Guard.ThrowIf.Argument.IsNull(surface, nameof(surface));
            Guard.ThrowIf.Argument.IsNull(faceterSettings, nameof(faceterSettings));
            return _entityToMeshConverter.TryConvert(surface, faceterSettings, out mesh);
        }


        [Pure]
        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        public bool TryConvert(IDbRegion region, IFaceterSettings faceterSettings, out Mesh mesh)
        {
            Guard.ThrowIf.Argument.IsNull(region, nameof(region));
            Guard.ThrowIf.Argument.IsNull(faceterSettings, nameof(faceterSettings));
            return _entityToMeshConverter.TryConvert(region, faceterSettings, out mesh);
        }


        [Pure]
        [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
        public bool TryConvert(IDbSubDMesh subDMesh, out Mesh mesh)
        {
            Guard.ThrowIf.Argument.IsNull(subDMesh, nameof(subDMesh));
            return _entityToMeshConverter.TryConvert(subDMesh, out mesh);
        }


        /// <summary>
        /// A block reference can yield several meshes, so this returns a list instead of a try
        /// pattern; an empty list rather than false is the way to report nothing converted.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        [Pure]
        public IReadOnlyList<Mesh> Convert(IDbBlockReference blockReference,
            IFaceterSettings faceterSettings)
        {
            Guard.ThrowIf.Argument.IsNull(blockReference, nameof(blockReference));
            Guard.ThrowIf.Argument.IsNull(faceterSettings, nameof(faceterSettings));
            return _entityToMeshConverter.Convert(blockReference, faceterSettings);
        }


        internal void Dispose()
        {
        }
    }
}
