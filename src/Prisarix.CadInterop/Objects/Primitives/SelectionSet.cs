/*
 * Holds a selection as an immutable list of items and exposes their ids through a lightweight
 * view. Builder collects items one at a time, with or without a graphics marker.
 * MergeToSelectionSet then folds repeated ids into one item each and produces the set. After that
 * merge, the builder can no longer be used.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public readonly struct SelectionSet
    {
        #region Properties
        public static SelectionSet Empty => new SelectionSet(ConstantList<SelectionItem>.Empty);

        public ConstantList<SelectionItem> Items { get; }

        public SelectedObjectIdsCollection Ids => new SelectedObjectIdsCollection(this);
        #endregion

        #region Constructors
        public SelectionSet(ConstantList<SelectionItem> items)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
            Items = items;
        }

        public SelectionSet([NotNull] IEnumerable<ObjectId> ids)
        {
            Guard.ThrowIf.Argument.IsNull(ids, nameof(ids));
            // Each id becomes an item with no subentity paths, in the order the ids are
            // enumerated.
            Items = ids.ToConstantList(id => new SelectionItem(id));
        }
        #endregion

        #region Nested Types
        public sealed class Builder
        {
            [CanBeNull]
            private List<SelectionItem> _items;

            public Builder(int capacity = 0)
            {
                Guard.ThrowIf.Argument.Negative(capacity, nameof(capacity));
                _items = new List<SelectionItem>(capacity);
            }

            [UsedImplicitly]
            public void Add(ObjectId id)
            {
                Guard.ThrowIf.Field.IsNull(_items, nameof(_items));
                _items.Add(new SelectionItem(id));
            }

            [UsedImplicitly]
            public void Add(ObjectId id, GsMarker gsMarker)
            {
                Guard.ThrowIf.Field.IsNull(_items, nameof(_items));
                // The marker is wrapped in a path of one step that holds just this id, with
                // subentity type Class.
                _items.Add(
                    new SelectionItem(id,
                                      new[]
                                      {
                                          new FullSubentityPath(new[] {id}, SubentityType.Class, gsMarker)
                                      }.ToConstantList()));
            }

            [UsedImplicitly]
            public SelectionSet MergeToSelectionSet()
            {
                Guard.ThrowIf.Field.IsNull(_items, nameof(_items));
                var result = ConstantList.CreateBuilder<SelectionItem>(0);

                // Groups come out in the order in which each id first appears. If any item for an
                // id has no paths, the result is a plain item and all of that id's paths are
                // dropped; otherwise all its paths are joined. Example: Add(A) then Add(A, m1)
                // gives A with no paths, while Add(B, m1) then Add(B, m2) gives B with two paths.
                foreach (var group in _items.GroupBy(i => i.Id))
                {
                    if (group.Any(i => i.SubentityPaths.IsEmpty))
                    {
                        result.Add(new SelectionItem(group.Key));
                    }
                    else
                    {
                        var paths = ConstantList.CreateBuilder<FullSubentityPath>(0);

                        foreach (var item in group)
                        {
                            paths.AddRange(item.SubentityPaths.AsEnumerable());
                        }

                        result.Add(new SelectionItem(group.Key, paths.MoveToConstant()));
                    }
                }

                // Clearing the list makes any later Add or merge call fail the field guard, so
                // each builder produces one set at most.
                _items = null;
                return new SelectionSet(result.MoveToConstant());
            }
        }
        #endregion
    }
}
