/*
 * Builds entries that append entities to the block table record given as the argument. The base
 * class's public Create provides the primitives factory and records every entry, so disposing this
 * factory closes them all.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;

internal sealed class DbBlockTableRecordEntryFactory : EntryFactoryBase<IDbBlockTableRecordInternal, ICadDbEntity>
{
    internal DbBlockTableRecordEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
    }

    protected override CadDbEntryBase<T> Create<T>(ICadPrimitivesFactoryInternal factory, IDbBlockTableRecordInternal argument)
    {
        ThrowIfDisposed();

        Guard.ThrowIf.Argument.IsNull(argument);
        Guard.ThrowIf.Argument.IsNull(factory);

        return new DbBlockTableRecordEntry<T>(factory, argument);
    }
}
