/*
 * Lets internal code append vertex and face records to a polyface mesh directly, apart from the
 * public entry objects.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

internal interface IDbPolyFaceMeshInternal : IDbPolyFaceMesh, ICadDbObjectInternal
{
    void AppendVertex([NotNull] IDbPolyFaceMeshVertex vertex);

    void AppendFace([NotNull] IDbFaceRecord face);
}
