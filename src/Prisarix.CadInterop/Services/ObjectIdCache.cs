using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services;

internal sealed class ObjectIdCache
{
    [NotNull]
    private readonly Dictionary<CadDatabaseId, List<ObjectId>> _objectIdCache = new();

    [NotNull]
    private readonly Dictionary<ObjectId, CadDatabaseId> _objectIds = new();

    [ContractAnnotation("=> false; => true, databaseId:notnull")]
    [MustUseReturnValue]
    internal bool TryGetValue(ObjectId objectId, [NotNull] out CadDatabaseId databaseId)
    {
        return _objectIds.TryGetValue(objectId, out databaseId);
    }

    internal void Add([NotNull] CadDatabaseId databaseId, ObjectId objectId)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId);

        if (_objectIds.ContainsKey(objectId))
        {
            return;
        }

        if (!_objectIdCache.TryGetValue(databaseId, out var objectIdList))
        {
            objectIdList = new List<ObjectId>();
            _objectIdCache.Add(databaseId, objectIdList);
        }

        objectIdList.Add(objectId);
        _objectIds.Add(objectId, databaseId);
    }

    internal void Remove([NotNull] CadDatabaseId databaseId)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId);

        if (!_objectIdCache.TryGetValue(databaseId, out var objectIdList))
        {
            return;
        }

        foreach (ObjectId objectId in objectIdList)
        {
            _objectIds.Remove(objectId);
        }

        _objectIdCache.Remove(databaseId);
    }
}
