/*
 * Each Provide call returns a new dictionary entry factory built from the stored primitives
 * factory. The caller owns it and disposes it.
 */
namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;

internal sealed class DbDictionaryEntryFactoryProvider : EntryFactoryProviderBase, IDbDictionaryEntryFactoryProvider
{
    public DbDictionaryEntryFactory Provide()
    {
        ThrowIfDisposed();

        return new DbDictionaryEntryFactory(CadPrimitivesFactoryInternal);
    }
}
