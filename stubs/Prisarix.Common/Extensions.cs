// Stand-in for the maker's Prisarix.Extensions: the sequence and dictionary helpers src/ calls.
namespace Prisarix.Extensions
{
    public static class CollectionExtensions
    {
        public static bool IsEmpty<T>(this IEnumerable<T> source) => !source.Any();

        public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> factory)
        {
            if (!dictionary.TryGetValue(key, out var value))
                dictionary.Add(key, value = factory());

            return value;
        }
    }
}
