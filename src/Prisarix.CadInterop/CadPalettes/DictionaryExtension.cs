/*
 * Looks up a key and throws KeyNotFoundException with the key's text as the message when the key
 * is missing.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

public static class DictionaryExtension
{
    [NotNull]
    public static TValue GetOrThrow<TKey, TValue>([NotNull] this IDictionary<TKey, TValue> dictionary,
        [NotNull] TKey key)
    {
        Guard.ThrowIf.Argument.IsNull(dictionary);
        return dictionary.TryGetValue(key, out TValue value)
            ? value
            : throw new KeyNotFoundException(key.ToString());
    }
}
