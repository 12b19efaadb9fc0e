/*
 * Entry that adds its object, a symbol table record, to one symbol table through Add when Append
 * is called. The table is fixed when the entry is built, and Append returns the same record.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;

internal sealed class DbSymbolTableEntry<TObjectType> : CadDbEntryBase<TObjectType>
    where TObjectType : class, IDbSymbolTableRecord
{
    [NotNull] private readonly IDbSymbolTableInternal _symbolTableInternal;

    internal DbSymbolTableEntry([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal, [NotNull] IDbSymbolTableInternal symbolTableInternal)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        Guard.ThrowIf.Argument.IsNull(symbolTableInternal);

        _symbolTableInternal = symbolTableInternal;
    }

    public override TObjectType Append()
    {
        // A closed entry throws here, before Add runs, so the symbol table is not changed.
        ThrowIfClosed();

        _symbolTableInternal.Add(Object);

        return Object;
    }
}
