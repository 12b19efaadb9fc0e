/*
 * Builds block table entries for the block table given as the argument. The public Create in the
 * base class passes in the stored primitives factory and keeps each entry, so disposing this
 * factory closes every entry it made.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;

internal sealed class DbBlockTableEntryFactory : EntryFactoryBase<IDbBlockTableInternal, IDbBlockTableRecord>
{
    internal DbBlockTableEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
    }

    protected override CadDbEntryBase<T> Create<T>(ICadPrimitivesFactoryInternal factory, IDbBlockTableInternal argument)
    {
        ThrowIfDisposed();

        Guard.ThrowIf.Argument.IsNull(argument);
        Guard.ThrowIf.Argument.IsNull(factory);

        return new DbBlockTableEntry<T>(factory, argument);
    }
}
