/*
 * Keeps a two-way index between database ids and the object ids added under them. An object's
 * database can be looked up directly, and all of a database's objects can be dropped in one call.
 * Add and Remove keep both dictionaries in step.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services;

internal sealed class ObjectIdCache
{
    [NotNull]
    private readonly Dictionary<CadDatabaseId, List<ObjectId>> _objectIdsByDatabaseId = new();

    [NotNull]
    private readonly Dictionary<ObjectId, CadDatabaseId> _databaseIdByObjectId = new();

    [ContractAnnotation("=> false; => true, databaseId:notnull")]
    [MustUseReturnValue]
    internal bool TryGetValue(ObjectId objectId, [NotNull] out CadDatabaseId databaseId)
    {
        return _databaseIdByObjectId.TryGetValue(objectId, out databaseId);
    }

    internal void Add([NotNull] CadDatabaseId databaseId, ObjectId objectId)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId);

        // An object id that is already mapped keeps its first database, and adding it again under
        // any database id does nothing. This keeps each object id in exactly one list.
        if (_databaseIdByObjectId.ContainsKey(objectId))
        {
            return;
        }

        // A database's list is created when its first object is added.
        if (!_objectIdsByDatabaseId.TryGetValue(databaseId, out var objectIdList))
        {
            objectIdList = new List<ObjectId>();
            _objectIdsByDatabaseId.Add(databaseId, objectIdList);
        }

        objectIdList.Add(objectId);
        _databaseIdByObjectId.Add(objectId, databaseId);
    }

    internal void Remove([NotNull] CadDatabaseId databaseId)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId);

        if (!_objectIdsByDatabaseId.TryGetValue(databaseId, out var objectIdList))
        {
            return;
        }

        // Reverse entries go first, then the list itself. For example, removing database D with
        // objects 1 and 2 leaves neither 1 nor 2 resolvable.
        foreach (ObjectId objectId in objectIdList)
        {
            _databaseIdByObjectId.Remove(objectId);
        }

        _objectIdsByDatabaseId.Remove(databaseId);
    }
}
