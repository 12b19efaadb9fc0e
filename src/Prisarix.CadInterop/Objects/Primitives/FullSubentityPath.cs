/*
 * Identifies a subentity by the chain of entity ObjectIds leading to it, its SubentityType and its
 * GsMarker.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public sealed class FullSubentityPath
    {
        public ObjectId[] EntityIds { get; }
        
        public SubentityType Type { get; }
        
        public GsMarker GsMarker { get; }
        
        /// <summary>
        /// The array must not be null and is stored as passed, not copied, so later changes made to
        /// it by the caller show through EntityIds.
        /// </summary>
        public FullSubentityPath([NotNull] ObjectId[] entityIds, SubentityType type, GsMarker gsMarker)
        {
            ThrowIf.Argument.IsNull(entityIds, nameof (entityIds));

            EntityIds = entityIds;
            Type = type;
            GsMarker = gsMarker;
        }
    }
}
