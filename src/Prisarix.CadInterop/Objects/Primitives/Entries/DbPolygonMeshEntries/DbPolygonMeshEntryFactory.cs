/*
 * Builds vertex entries bound to the polygon mesh given as the argument. The base class's public
 * Create provides the primitives factory and records each entry, so disposing this factory closes
 * every entry it created.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries;

internal sealed class DbPolygonMeshEntryFactory : EntryFactoryBase<IDbPolygonMeshInternal, IDbPolygonMeshVertex>
{
    internal DbPolygonMeshEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
    }

    protected override CadDbEntryBase<T> Create<T>(ICadPrimitivesFactoryInternal factory, IDbPolygonMeshInternal argument)
    {
        ThrowIfDisposed();

        Guard.ThrowIf.Argument.IsNull(argument);
        Guard.ThrowIf.Argument.IsNull(factory);

        return new DbPolygonMeshEntry<T>(factory, argument);
    }
}
