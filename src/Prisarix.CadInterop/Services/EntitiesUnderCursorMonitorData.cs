/*
 * Groups two parallel lists, entity ids under the cursor and graphics-system markers, by entity.
 * Each distinct id maps to every marker recorded for it, in input order, and the result is exposed
 * as a constant dictionary.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.CadInterop.Services
{
    [PublicAPI]
    public readonly struct EntitiesUnderCursorMonitorData
    {
        public ConstantDictionary<ObjectId, IReadOnlyList<GsMarker>> EntitiesWithGsMarks { get; }


        internal EntitiesUnderCursorMonitorData(IReadOnlyList<ObjectId> entitiesUnderCursor, IReadOnlyList<GsMarker> gsMarkers)
        {
            Guard.ThrowIf.Argument.IsNull(entitiesUnderCursor, nameof(entitiesUnderCursor));
            Guard.ThrowIf.Argument.IsNull(gsMarkers, nameof(gsMarkers));
            // Ids and markers are paired by index, so the two lists must have the same length.
            Guard.ThrowIf.Invariant.Failed(gsMarkers.Count == entitiesUnderCursor.Count, "gsMarkers.Count != entitiesUnderCursor.Length");
            var dictionary = new Dictionary<ObjectId, List<GsMarker>>();
            for (var index = 0; index < entitiesUnderCursor.Count; index++)
            {
                var objectId = entitiesUnderCursor[index];
                // For ids [A, B, A] with markers [m1, m2, m3], this builds A to [m1, m3] and B to
                // [m2]; a repeated id appends to its existing list instead of adding a second key.
                if (!dictionary.TryGetValue(objectId, out var list) || list == null)
                    dictionary.Add(objectId, new List<GsMarker>{gsMarkers[index]});
                else
                    list.Add(gsMarkers[index]);
            }

            // Each mutable List is exposed only as IReadOnlyList in the constant dictionary.
            EntitiesWithGsMarks = dictionary.ToConstantDictionary(pair => pair.Key,
                    pair => (IReadOnlyList<GsMarker>)pair.Value);
        }
    }
}
