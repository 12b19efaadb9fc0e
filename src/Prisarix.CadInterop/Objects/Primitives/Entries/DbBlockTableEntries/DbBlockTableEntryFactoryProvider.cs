/*
 * Each Provide call returns a new block table entry factory built from the stored primitives
 * factory. The caller owns the result and disposes it.
 */
namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;

internal sealed class DbBlockTableEntryFactoryProvider : EntryFactoryProviderBase, IDbBlockTableEntryFactoryProvider
{
    public DbBlockTableEntryFactory Provide()
    {
        ThrowIfDisposed();

        return new DbBlockTableEntryFactory(CadPrimitivesFactoryInternal);
    }
}
