/*
 * Builds vertex entries bound to the poly-face mesh given as the argument. The base class's public
 * Create passes in the stored primitives factory and keeps every entry, so disposing this factory
 * closes each vertex entry it made.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

internal sealed class DbPolyFaceMeshVertexEntryFactory : EntryFactoryBase<IDbPolyFaceMeshInternal, IDbPolyFaceMeshVertex>
{
    internal DbPolyFaceMeshVertexEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
    }

    protected override CadDbEntryBase<T> Create<T>(ICadPrimitivesFactoryInternal factory, IDbPolyFaceMeshInternal argument)
    {
        ThrowIfDisposed();

        Guard.ThrowIf.Argument.IsNull(argument);
        Guard.ThrowIf.Argument.IsNull(factory);

        return new DbPolyFaceMeshVertexEntry<T>(factory, argument);
    }
}
