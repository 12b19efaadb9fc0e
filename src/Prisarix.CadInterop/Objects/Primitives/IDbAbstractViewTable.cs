/*
 * Declares a symbol table of abstract view records, whose new entries come from a generic
 * allocator bound to the record type.
 */
using Prisarix.CadInterop.Objects.Primitives.Entries;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public interface IDbAbstractViewTable : IDbSymbolTable
    {
        [NotNull]
        CadDbEntryBase<T> NewAbstractViewTableEntry<T>()
            where T : class, IDbAbstractViewTableRecord;
    }
}
