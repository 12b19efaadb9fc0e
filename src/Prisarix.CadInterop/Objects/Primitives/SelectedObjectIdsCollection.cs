/*
 * Presents a selection set as its object ids only, reading them from the set's items as needed. It
 * offers a count, an emptiness test, the first id, a list copy and a foreach that needs no
 * allocation.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.StructLinq;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public readonly struct SelectedObjectIdsCollection
    {
        private readonly SelectionSet _selectionSet;

        public static SelectedObjectIdsCollection Empty => default;

        public int Count => _selectionSet.Items.Count;

        public bool IsEmpty => _selectionSet.Items.IsEmpty;

        public SelectedObjectIdsCollection(SelectionSet selectionSet)
        {
            _selectionSet = selectionSet;
        }

        public ObjectId First()
        {
            return _selectionSet.Items.First().Id;
        }

        public Enumerator GetEnumerator()
        {
            return new Enumerator(_selectionSet);
        }

        /// <summary>
        /// Builds a new list on each call, so the caller can change the result without touching the
        /// selection set.
        /// </summary>
        public List<ObjectId> ToList()
        {
            return _selectionSet.Items.Select(i => i.Id).ToList();
        }

        /// <summary>
        /// foreach finds this struct through the GetEnumerator, Current and MoveNext members, so
        /// looping needs no interface and causes no boxing. It maps each item to its id as it
        /// advances.
        /// </summary>
        public struct Enumerator
        {
            private ConstantList<SelectionItem>.Enumerator _enumerator;

            public Enumerator(SelectionSet selectionSet)
            {
                _enumerator = selectionSet.Items.GetEnumerator();
                // Current stays default until the first successful MoveNext, and it keeps its last
                // value after MoveNext returns false.
                Current = default;
            }

            [UsedImplicitly]
            public ObjectId Current { get; private set; }

            [UsedImplicitly]
            public bool MoveNext()
            {
                if (_enumerator.MoveNext())
                {
                    Current = _enumerator.Current.Id;
                    return true;
                }

                return false;
            }
        }
    }
}
