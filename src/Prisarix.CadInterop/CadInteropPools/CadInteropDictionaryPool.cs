/*
 * Keeps one shared dictionary pool for each key and value type pair. The pool is given a callback
 * that empties a dictionary and skips null.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadInteropPools;

internal static class CadInteropDictionaryPool<TKey, TValue>
{
    [NotNull]
    public static CadInteropObjectPool<Dictionary<TKey, TValue>> Instance { get; } =
        new(
            dictionary =>
            {
                dictionary?.Clear();
            });
}
