/*
 * Entry that stores its object in one dictionary under a fixed key through SetAt when Append is
 * called. The dictionary and the key are both captured at construction. Only a null key is
 * rejected, so an empty string is accepted as a key.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;

internal sealed class DbDictionaryEntry<TObjectType> : CadDbEntryBase<TObjectType>
    where TObjectType : class, ICadDbObject
{
    [NotNull] private readonly IDbDictionaryInternal _dictionaryInternal;
    [NotNull] private readonly string _key;

    internal DbDictionaryEntry([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal, [NotNull] IDbDictionaryInternal dictionaryInternal, [NotNull] string key)
            : base(cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        Guard.ThrowIf.Argument.IsNull(dictionaryInternal);
        Guard.ThrowIf.Argument.IsNull(key);

        _dictionaryInternal = dictionaryInternal;
        _key = key;
    }

    public override TObjectType Append()
    {
        // A closed entry throws here, before SetAt runs, so the dictionary is not changed.
        ThrowIfClosed();

        _dictionaryInternal.SetAt(_key, Object);

        return Object;
    }
}
