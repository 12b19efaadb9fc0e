/*
 * Each Provide call returns a new symbol table entry factory built from the stored primitives
 * factory. The caller owns the factory and must dispose it.
 */
namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;

internal sealed class DbSymbolTableEntryFactoryProvider : EntryFactoryProviderBase, IDbSymbolTableEntryFactoryProvider
{
    public DbSymbolTableEntryFactory Provide()
    {
        ThrowIfDisposed();

        return new DbSymbolTableEntryFactory(CadPrimitivesFactoryInternal);
    }
}
