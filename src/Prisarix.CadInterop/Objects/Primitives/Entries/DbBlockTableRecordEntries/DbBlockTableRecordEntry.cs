/*
 * Entry that appends its object, any ICadDbEntity, to one block table record through
 * AppendDbEntity when Append is called. The record is fixed when the entry is built. Append
 * returns the same entity so the caller can keep using it.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;

internal sealed class DbBlockTableRecordEntry<TObjectType> : CadDbEntryBase<TObjectType>
    where TObjectType : class, ICadDbEntity
{
    [NotNull] private readonly IDbBlockTableRecordInternal _blockTableRecordInternal;

    internal DbBlockTableRecordEntry([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal, [NotNull] IDbBlockTableRecordInternal blockTableRecordInternal)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        Guard.ThrowIf.Argument.IsNull(blockTableRecordInternal);

        _blockTableRecordInternal = blockTableRecordInternal;
    }

    public override TObjectType Append()
    {
        // A closed entry throws here, so nothing reaches the block table record.
        ThrowIfClosed();

        _blockTableRecordInternal.AppendDbEntity(Object);

        return Object;
    }
}
