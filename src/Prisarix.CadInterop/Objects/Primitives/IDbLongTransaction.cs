/*
 * Declares a long transaction that links an origin block to a destination block by id. It keeps a
 * work set of object ids that can be added, removed, synced and iterated, and it maps ids back to
 * their origin objects.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbLongTransaction : ICadDbObject
{
    int Type { get; }

    ObjectId OriginBlock { get; }

    ObjectId DestinationBlock { get; }

    [NotNull]
    string LongTransactionName { get; }

    void AddToWorkSet(ObjectId id);

    void RemoveFromWorkSet(ObjectId id);

    void SyncWorkSet();

    /// <summary>
    /// Both flags default to false, so the iterator covers only primary, non-removed work set
    /// objects unless asked.
    /// </summary>
    [NotNull]
    IDbObjectEnumerable NewWorkSetIterator(bool includeRemovedObjects = false, bool includeSecondaryObjects = false);

    ObjectId OriginObject(ObjectId id);

    bool WorkSetHas(ObjectId id, bool bIncErased = false);

    [MustUseReturnValue]
    [NotNull]
    DbIdMappingCookie ActiveIdMap();
}
