/*
 * Entry that adds its object as a vertex of one polygon mesh through AppendVertex when Append is
 * called. The mesh is fixed at construction, and Append returns the same vertex object.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries;

internal sealed class DbPolygonMeshEntry<TObject> : CadDbEntryBase<TObject>
    where TObject : class, IDbPolygonMeshVertex
{
    [NotNull] private readonly IDbPolygonMeshInternal _polygonMeshInternal;

    public DbPolygonMeshEntry([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal, [NotNull] IDbPolygonMeshInternal polygonMeshInternal)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        Guard.ThrowIf.Argument.IsNull(polygonMeshInternal);

        _polygonMeshInternal = polygonMeshInternal;
    }

    public override TObject Append()
    {
        // A closed entry throws here, before the polygon mesh is touched.
        ThrowIfClosed();

        _polygonMeshInternal
                .AppendVertex(Object);

        return Object;
    }
}
