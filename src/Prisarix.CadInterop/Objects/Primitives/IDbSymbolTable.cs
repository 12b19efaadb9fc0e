/*
 * Looks up entries by non-null name, optionally including erased ones, and creates typed entries
 * for class records; adding a record, which returns an ObjectId, exists only on the internal
 * interface.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.Entries;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbSymbolTable : ICadDbObject
{
    bool Has([NotNull] string name);

    ObjectId GetAt([NotNull] string name, bool getErased);

    [NotNull]
    CadDbEntryBase<T> NewSymbolTableEntry<T>() where T : class, IDbSymbolTableRecord;
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbSymbolTableInternal : IDbSymbolTable, ICadDbObjectInternal
{
    ObjectId Add([NotNull] IDbSymbolTableRecord record);
}
