/*
 * Declares a database dictionary that maps string keys to object ids. It supports lookup both
 * ways, counting, removal, renaming and iteration.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.Entries;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbDictionary : ICadDbObject
{
    bool IsTreatElementsAsHard { get; set; }

    ObjectId GetAt([NotNull] string key);

    [NotNull]
    string NameAt(ObjectId objId);

    bool Has([NotNull] string entryName);

    bool Has(ObjectId objId);

    int NumEntries();

    ObjectId Remove([NotNull] string key);

    void Remove(ObjectId objId);

    /// <summary>
    /// The public contract has no setter, so new keyed objects are created through the entry
    /// returned here. That entry must be kept and used.
    /// </summary>
    [MustUseReturnValue]
    [NotNull]
    CadDbEntryBase<T> NewEntry<T>([NotNull] string key) where T : class, ICadDbObject;

    bool SetName([NotNull] string oldName, [NotNull] string newName);

    [NotNull]
    IDbObjectEnumerable NewIterator();
}
