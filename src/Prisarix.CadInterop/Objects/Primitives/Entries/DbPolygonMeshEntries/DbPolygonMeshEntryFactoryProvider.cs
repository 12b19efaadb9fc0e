/*
 * Each Provide call builds a new polygon mesh entry factory from the stored primitives factory.
 * The caller owns the returned factory and disposes it.
 */
namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries;

internal sealed class DbPolygonMeshEntryFactoryProvider : EntryFactoryProviderBase, IDbPolygonMeshEntryFactoryProvider
{
    public DbPolygonMeshEntryFactory Provide()
    {
        ThrowIfDisposed();

        return new DbPolygonMeshEntryFactory(CadPrimitivesFactoryInternal);
    }
}
