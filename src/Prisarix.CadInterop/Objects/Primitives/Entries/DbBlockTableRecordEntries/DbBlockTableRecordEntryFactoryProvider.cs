/*
 * Each Provide call builds a new block table record entry factory from the stored primitives
 * factory. The caller owns it and must dispose it.
 */
namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;

internal sealed class DbBlockTableRecordEntryFactoryProvider : EntryFactoryProviderBase, IDbBlockTableRecordEntryFactoryProvider
{
    public DbBlockTableRecordEntryFactory Provide()
    {
        ThrowIfDisposed();

        return new DbBlockTableRecordEntryFactory(CadPrimitivesFactoryInternal);
    }
}
