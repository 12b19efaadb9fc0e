/*
 * Declares the dimension style symbol table. Its one added member hands out entries for creating
 * typed style records, and an empty internal counterpart joins it to the internal object contract.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.Entries;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbDimStyleTable : IDbSymbolTable
{
    CadDbEntryBase<T> NewDimStyleTableEntry<T>() where T : class, IDbDimStyleTableRecord;
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbDimStyleTableInternal : IDbDimStyleTable, ICadDbObjectInternal
{
}
