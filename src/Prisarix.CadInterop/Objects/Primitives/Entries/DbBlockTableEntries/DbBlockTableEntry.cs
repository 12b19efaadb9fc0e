/*
 * Entry that adds its object, a block table record, to one block table through Add when Append is
 * called. The table is fixed when the entry is built, and Append returns that same record.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;

internal sealed class DbBlockTableEntry<TObjectType> : CadDbEntryBase<TObjectType>
    where TObjectType : class, IDbBlockTableRecord
{
    [NotNull] private readonly IDbBlockTableInternal _blockTableInternal;

    internal DbBlockTableEntry([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal, [NotNull] IDbBlockTableInternal blockTableInternal)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        Guard.ThrowIf.Argument.IsNull(blockTableInternal);

        _blockTableInternal = blockTableInternal;
    }

    public override TObjectType Append()
    {
        // A closed entry throws here, before anything is added to the block table.
        ThrowIfClosed();

        _blockTableInternal.Add(Object);

        return Object;
    }
}
