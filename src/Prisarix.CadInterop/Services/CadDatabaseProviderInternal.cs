/*
 * Keeps an in-memory registry of CAD databases keyed by database id, plus a cache that maps object
 * ids to the id of their owning database, so a database can be found by either. AddDatabase
 * registers a database. AddObjectIdsFromDatabase fills the object-id cache from the space record
 * of the database's block table, and AddObjectId adds single entries. RemoveDatabase drops a
 * database from both caches, and every public member throws once the object is disposed.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Services;

[UsedImplicitly]
internal sealed class CadDatabaseProviderInternal : Disposable, ICadDatabaseProviderInternal
{
    [NotNull]
    private readonly Dictionary<CadDatabaseId, ICadDatabase> _databaseCache = new();

    [NotNull]
    private readonly ObjectIdCache _objectIdCache = new();

    [NotNull]
    private readonly IOpenCadObjectService _openService;

    internal CadDatabaseProviderInternal([NotNull] IOpenCadObjectService openService)
    {
        Argument.IsNull(openService);

        _openService = openService;
    }

    public bool TryProvide(
        CadDatabaseId id,
        [MaybeNullWhen(false)] out ICadDatabase database)
    {
        Argument.IsNull(id);
        ThrowIfDisposed();

        return _databaseCache.TryGetValue(id, out database);
    }

    public bool TryProvide(
        ObjectId id,
        [MaybeNullWhen(false)] out ICadDatabase database)
    {
        ThrowIfDisposed();

        // Two-step lookup, from object id to database id and then to the database; a miss at
        // either step returns false with a null database.
        if (!_objectIdCache.TryGetValue(id, out CadDatabaseId? databaseId))
        {
            database = null;
            return false;
        }

        return _databaseCache.TryGetValue(databaseId, out database);
    }

    public void AddDatabase(ICadDatabase database)
    {
        Argument.IsNull(database);
        ThrowIfDisposed();

        // Dictionary.Add throws ArgumentException if a database with the same id is already
        // registered.
        _databaseCache.Add(database.Id, database);
    }

    public void RemoveDatabase(CadDatabaseId id)
    {
        Argument.IsNull(id);
        ThrowIfDisposed();

        // Removing an unknown id does nothing here; the object-id cache is cleared for the same
        // id, so no object id keeps pointing at it.
        _databaseCache.Remove(id);
        _objectIdCache.Remove(id);
    }

    public void AddObjectIdsFromDatabase(ICadDatabase database)
    {
        Argument.IsNull(database);
        ThrowIfDisposed();

        ObjectId blockTableId = database.GetDbBlockTableId();
        Postcondition.Failed(
            _openService.TryOpen(
                blockTableId,
                OpenMode.ForRead,
                out IDbBlockTable? blockTable)
            , $"Existing database (id: {blockTableId}) expected to be opened");
        // The nested try/finally blocks close the record before the table, the reverse of opening
        // order, even when iteration throws.
        try
        {
            ObjectId spaceId = blockTable.SpaceRecordId();
            Postcondition.Failed(
                _openService.TryOpen(
                    spaceId,
                    OpenMode.ForRead,
                    out IDbBlockTableRecord? blockTableRecord)
                , $"Existing blockTableRecord (id: {spaceId}) expected to be opened");

            try
            {
                // Each id yielded by the record's iterator is cached against this database's id.
                foreach (ObjectId id in blockTableRecord.NewIterator(true))
                {
                    AddObjectId(database.Id, id);
                }
            }
            finally
            {
                blockTableRecord.Close();
            }
        }
        finally
        {
            blockTable.Close();
        }
    }

    public void AddObjectId(CadDatabaseId databaseId, ObjectId objectId)
    {
        Argument.IsNull(databaseId);
        ThrowIfDisposed();

        _objectIdCache.Add(databaseId, objectId);
    }
}
