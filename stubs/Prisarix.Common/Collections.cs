// Stand-in for the maker's Prisarix.Collections.WriteProtected and Prisarix.StructLinq: read-only lists and
// dictionaries that hold their items, with the members src/ calls.
using System.Collections.ObjectModel;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Prisarix.Collections.WriteProtected.Constant.List
{
    public readonly struct ConstantList<T>
    {
        private readonly T[] _items;

        internal ConstantList(T[] items) => _items = items;

        public static ConstantList<T> Empty => new([]);

        public bool IsValid => _items != null;

        public bool IsEmpty => Count == 0;

        public int Count => _items?.Length ?? 0;

        public T this[int index] => _items[index];

        public Enumerator GetEnumerator() => new(_items ?? []);

        public IEnumerable<T> AsEnumerable() => _items ?? [];

        public struct Enumerator(T[] items)
        {
            private int _index = -1;

            public T Current => items[_index];

            public bool MoveNext() => ++_index < items.Length;
        }
    }

    public static class ConstantList
    {
        public static Builder<T> CreateBuilder<T>(int capacity) => new(capacity);

        public static ConstantList<T> ToConstantList<T>(this IEnumerable<T> source) => new(source.ToArray());

        public static ConstantList<TResult> ToConstantList<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector) =>
            new(source.Select(selector).ToArray());

        public sealed class Builder<T>(int capacity)
        {
            private List<T> _items = new(capacity);

            public void Add(T item) => _items.Add(item);

            public void AddRange(IEnumerable<T> items) => _items.AddRange(items);

            public ConstantList<T> MoveToConstant()
            {
                var result = new ConstantList<T>(_items.ToArray());
                _items = [];
                return result;
            }
        }
    }
}

namespace Prisarix.Collections.WriteProtected.Constant.Dictionary
{
    public sealed class ConstantDictionary<TKey, TValue>(IDictionary<TKey, TValue> items) : ReadOnlyDictionary<TKey, TValue>(items);

    public static class ConstantDictionary
    {
        public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue>(
            this IEnumerable<T> source, Func<T, TKey> keySelector, Func<T, TValue> valueSelector) =>
            new(source.ToDictionary(keySelector, valueSelector));
    }
}

namespace Prisarix.StructLinq
{
    public static class ConstantListLinq
    {
        public static T First<T>(this ConstantList<T> list) => list.AsEnumerable().First();

        public static IEnumerable<TResult> Select<T, TResult>(this ConstantList<T> list, Func<T, TResult> selector) =>
            list.AsEnumerable().Select(selector);
    }
}
