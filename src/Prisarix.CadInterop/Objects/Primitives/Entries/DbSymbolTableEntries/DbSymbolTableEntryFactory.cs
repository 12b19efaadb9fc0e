/*
 * Builds symbol table entries bound to the symbol table given as the argument. The public Create
 * in the base class passes in the stored primitives factory and keeps every entry, so disposing
 * this factory closes all of them.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;

internal sealed class DbSymbolTableEntryFactory : EntryFactoryBase<IDbSymbolTableInternal, IDbSymbolTableRecord>
{
    internal DbSymbolTableEntryFactory([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
    }

    protected override CadDbEntryBase<T> Create<T>(ICadPrimitivesFactoryInternal factory, IDbSymbolTableInternal argument)
    {
        ThrowIfDisposed();

        Guard.ThrowIf.Argument.IsNull(argument);
        Guard.ThrowIf.Argument.IsNull(factory);

        return new DbSymbolTableEntry<T>(factory, argument);
    }
}
