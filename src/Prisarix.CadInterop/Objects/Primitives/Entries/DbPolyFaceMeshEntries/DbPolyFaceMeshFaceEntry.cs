/*
 * Entry that adds its object, a face record, to one poly-face mesh through AppendFace when Append
 * is called. The mesh is fixed at construction. Append returns the same face record.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

internal sealed class DbPolyFaceMeshFaceEntry<TObject> : CadDbEntryBase<TObject>
    where TObject : class, IDbFaceRecord
{
    [NotNull] private readonly IDbPolyFaceMeshInternal _polyFaceMeshInternal;

    public DbPolyFaceMeshFaceEntry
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
        // A closed entry throws here, before AppendFace runs, so the mesh never gains a face from
        // a closed entry.
        ThrowIfClosed();

        _polyFaceMeshInternal
                .AppendFace(Object);

        return Object;
    }
}
