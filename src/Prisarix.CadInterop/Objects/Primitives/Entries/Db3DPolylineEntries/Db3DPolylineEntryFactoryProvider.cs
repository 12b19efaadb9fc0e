/*
 * Each Provide call builds a new 3D polyline entry factory from the stored primitives factory. The
 * caller owns it and must dispose it.
 */
namespace Prisarix.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;

internal sealed class Db3DPolylineEntryFactoryProvider : EntryFactoryProviderBase, IDb3DPolylineEntryFactoryProvider
{
    public Db3DPolylineEntryFactory Provide()
    {
        ThrowIfDisposed();

        return new Db3DPolylineEntryFactory(CadPrimitivesFactoryInternal);
    }
}
