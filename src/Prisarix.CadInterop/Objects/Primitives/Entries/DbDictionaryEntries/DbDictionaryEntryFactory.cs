/*
 * Builds dictionary entries from a DbDictionaryEntryData argument. Each entry captures the
 * dictionary and the name as its key. The base class's public Create records each entry for
 * closing when this factory is disposed.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;

internal sealed class DbDictionaryEntryFactory : EntryFactoryBase<DbDictionaryEntryData, ICadDbObject>
{
    internal DbDictionaryEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
    }

    protected override CadDbEntryBase<T> Create<T>(ICadPrimitivesFactoryInternal factory, DbDictionaryEntryData argument)
    {
        ThrowIfDisposed();

        // The struct argument gets no null check here. A default value fails when its DbDictionary
        // or Name property is read on the next line.
        Guard.ThrowIf.Argument.IsNull(factory);

        return new DbDictionaryEntry<T>(factory, argument.DbDictionary, argument.Name);
    }
}
