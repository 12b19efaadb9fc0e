/*
 * Lets internal code append a vertex directly to a polygon mesh, apart from the public entry
 * object.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

internal interface IDbPolygonMeshInternal : IDbPolygonMesh, ICadDbObjectInternal
{
    void AppendVertex([NotNull] IDbPolygonMeshVertex vertex);
}
