/*
 * Provides the two poly-face mesh entry factories, one for vertices and one for faces. Each call
 * builds a new factory from the stored primitives factory. Both kinds take an
 * IDbPolyFaceMeshInternal as their argument, and the caller owns each factory it gets.
 */
namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;

internal sealed class DbPolyFaceMeshEntryFactoryProvider : EntryFactoryProviderBase, IDbPolyFaceMeshEntryFactoryProvider
{
    public DbPolyFaceMeshVertexEntryFactory ProvideVertexEntryFactory()
    {
        ThrowIfDisposed();

        return new DbPolyFaceMeshVertexEntryFactory(CadPrimitivesFactoryInternal);
    }

    public DbPolyFaceMeshFaceEntryFactory ProvideFaceEntryFactory()
    {
        ThrowIfDisposed();

        return new DbPolyFaceMeshFaceEntryFactory(CadPrimitivesFactoryInternal);
    }
}
