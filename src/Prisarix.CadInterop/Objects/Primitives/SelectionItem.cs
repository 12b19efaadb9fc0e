/*
 * Pairs a selected object id with a list of subentity paths picked within that object; the id-only
 * constructor gives an empty path list.
 */
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public readonly struct SelectionItem
    {
        public SelectionItem(ObjectId id, ConstantList<FullSubentityPath> subentityPaths)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            // The path list must be an initialized constant list. An empty list is allowed, and it
            // is what the id-only constructor stores.
            Guard.ThrowIf.Argument.IsStructNotInitialized(subentityPaths.IsValid, nameof(subentityPaths));
            Id = id;
            SubentityPaths = subentityPaths;
        }

        public SelectionItem(ObjectId id)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            Id = id;
            SubentityPaths = ConstantList<FullSubentityPath>.Empty;
        }

        public ObjectId Id { get; }

        public ConstantList<FullSubentityPath> SubentityPaths { get; }
    }
}
