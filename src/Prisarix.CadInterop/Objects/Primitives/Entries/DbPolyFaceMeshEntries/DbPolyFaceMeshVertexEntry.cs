/*
 * Entry that adds its object as a vertex of one poly-face mesh through AppendVertex when Append is
 * called. The mesh is fixed at construction and the same vertex is returned. It writes to the same
 * mesh interface that face entries use.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

internal sealed class DbPolyFaceMeshVertexEntry<TObject> : CadDbEntryBase<TObject>
    where TObject : class, IDbPolyFaceMeshVertex
{
    [NotNull] private readonly IDbPolyFaceMeshInternal _polyFaceMeshInternal;

    public DbPolyFaceMeshVertexEntry
            (
                    [NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal,
                    [NotNull] IDbPolyFaceMeshInternal polyFaceMeshInternal
            )
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        Guard.ThrowIf.Argument.IsNull(polyFaceMeshInternal);

        _polyFaceMeshInternal = polyFaceMeshInternal;
    }

    public override TObject Append()
    {
        // A closed entry throws here, so no vertex is added after closing.
        ThrowIfClosed();

        _polyFaceMeshInternal
                .AppendVertex(Object);

        return Object;
    }
}
