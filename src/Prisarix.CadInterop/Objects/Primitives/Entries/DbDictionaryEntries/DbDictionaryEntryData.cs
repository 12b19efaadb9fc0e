/*
 * Immutable pair of a dictionary and a key, passed as the factory argument for dictionary entries.
 * A default-constructed instance skips the constructor checks and leaves both fields null. In that
 * case the properties throw NullReferenceException instead of returning null.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;

internal readonly struct DbDictionaryEntryData
{
    private readonly IDbDictionaryInternal _dbDictionary;
    private readonly string _name;

    [UsedImplicitly]
    public DbDictionaryEntryData([NotNull] IDbDictionaryInternal dbDictionary, [NotNull] string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(dbDictionary);

        _dbDictionary = dbDictionary;
        _name = name;
    }

    [NotNull]
    internal IDbDictionaryInternal DbDictionary => _dbDictionary ?? throw new NullReferenceException(nameof(_dbDictionary));
    [NotNull]
    internal string Name => _name ?? throw new NullReferenceException(nameof(_dbDictionary));
}
