/*
 * Wraps an ICadDatabase so that each operation first checks that the wrapper is still usable, then
 * forwards to the wrapped database. The three Wblock overloads wrap each new database in a new
 * cookie, and AbortDeepClone wraps its mapping in a DbIdMappingCookie. Each of these child cookies
 * is recorded in a list owned by this cookie. FreeManagedResources disposes every recorded child,
 * so a child should not be used after its parent has been released. Methods that take another
 * cookie pass its inner Database to the wrapped call.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.Entries;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Оболочка над объектом <see cref="ICadDatabase"/>, дающая возможность как атомарно производить операции с объектами базы данных без вызова её деструктора,
/// так и реализовывать паттерн RAII.
/// </summary>
[PublicAPI]
public sealed class CadDatabaseCookie : CadDatabaseReadonlyCookie
{
    /// <summary>
    /// Stays null until the first id mapping is recorded, so a cookie that never calls
    /// AbortDeepClone allocates no list.
    /// </summary>
    [CanBeNull] [ItemNotNull] private List<DbIdMappingCookie> _idMappingCookies;
    /// <summary>
    /// Holds databases produced by Wblock; like the mapping list, it is null until first needed.
    /// </summary>
    [CanBeNull] [ItemNotNull] private List<CadDatabaseCookie> _databaseCookies;

    /// <summary>
    /// The getter creates the list on first access; it is used only when adding a child, while
    /// FreeManagedResources reads the fields directly so cleanup never allocates.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private List<CadDatabaseCookie> DatabaseCookies => _databaseCookies ?? (_databaseCookies = new List<CadDatabaseCookie>());

    [ItemNotNull]
    [NotNull]
    private List<DbIdMappingCookie> IdMappingCookies => _idMappingCookies ?? (_idMappingCookies = new List<DbIdMappingCookie>());

    /// <summary>
    /// The base constructor receives the database before the null guard below runs, so the guard
    /// only protects the Database property set here.
    /// </summary>
    internal CadDatabaseCookie([NotNull] ICadDatabase database)
        : base(database)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Database = database;
    }

    [NotNull]
    internal ICadDatabase Database { get; }

    [NotNull]
    public CadDbEntryBase<T> NewEntry<T>() where T : class, ICadDbObject
    {
        // The disposal check comes before the forwarding call, so an operation on a released
        // cookie fails here instead of reaching the wrapped database; most methods below follow
        // the same order.
        ThrowIfDisposed();
        return Database.NewEntry<T>();
    }

    /// <inheritdoc cref="ICadDatabase.GetLtScale"/>
    public double GetLtScale()
    {
        ThrowIfDisposed();
        return Database.GetLtScale();
    }

    /// <inheritdoc cref="ICadDatabase.SetLtScale"/>
    public void SetLtScale(double value)
    {
        ThrowIfDisposed();
        Database.SetLtScale(value);
    }

    [NotNull]
    public ObjectId[] Purge()
    {
        ThrowIfDisposed();
        return Database.Purge();
    }

    public void SaveAs([NotNull] string fileName)
    {
        // Argument guards run before the disposal check, so a null argument is reported even on a
        // disposed cookie.
        Guard.ThrowIf.Argument.IsNull(fileName);
        ThrowIfDisposed();
        Database.SaveAs(fileName);
    }

    public int CountHardReferences([NotNull] ObjectId[] ids)
    {
        Guard.ThrowIf.Argument.IsNull(ids);
        ThrowIfDisposed();
        return Database.CountHardReferences(ids);
    }

    [NotNull]
    public string ClassDxfName([NotNull] CadObjectDescriptor @class)
    {
        Guard.ThrowIf.Argument.IsNull(@class);
        ThrowIfDisposed();
        return Database.ClassDxfName(@class);
    }

    public void CloseInput(bool bCloseFile = false)
    {
        ThrowIfDisposed();
        Database.CloseInput(bCloseFile);
    }

    [NotNull]
    public CadDatabaseCookie Wblock([NotNull] ObjectId[] outObjIds, CadPoint3D basePoint)
    {
        Guard.ThrowIf.Argument.IsNull(outObjIds);
        ThrowIfDisposed();
        // The resulting database is wrapped and registered as a child, so the caller may use it
        // but this cookie disposes it during its own cleanup.
        var cookie = new CadDatabaseCookie(Database.Wblock(outObjIds, basePoint));
        DatabaseCookies.Add(cookie);
        return cookie;
    }

    [NotNull]
    public CadDatabaseCookie Wblock(ObjectId blockId)
    {
        ThrowIfDisposed();
        // Same ownership as the overload above: the returned cookie is tracked and released with
        // this one.
        var cookie = new CadDatabaseCookie(Database.Wblock(blockId));
        DatabaseCookies.Add(cookie);
        return cookie;
    }

    [NotNull]
    public CadDatabaseCookie Wblock()
    {
        ThrowIfDisposed();
        // Same ownership as the other Wblock overloads.
        var cookie = new CadDatabaseCookie(Database.Wblock());
        DatabaseCookies.Add(cookie);
        return cookie;
    }

    public ObjectId Insert([NotNull] string blockName, [NotNull] CadDatabaseCookie database, bool preserveSourceDatabase = true)
    {
        Guard.ThrowIf.Argument.IsNull(blockName);
        Guard.ThrowIf.Argument.IsNull(database);
        ThrowIfDisposed();
        // The source cookie is unwrapped to its inner database, and only this cookie's disposal
        // state is checked, not the source's.
        return Database.Insert(blockName, database.Database, preserveSourceDatabase);
    }

    public void Insert(CadMatrix3D xform, [NotNull] CadDatabaseCookie database, bool preserveSourceDatabase = true)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        ThrowIfDisposed();
        // Merges the other cookie's inner database using xform; unlike the named overloads, no id
        // comes back.
        Database.Insert(xform, database.Database, preserveSourceDatabase);
    }

    public ObjectId Insert([NotNull] string sourceBlockName, [NotNull] string destinationBlockName, [NotNull] CadDatabaseCookie database, bool preserveSourceDatabase = true)
    {
        Guard.ThrowIf.Argument.IsNull(sourceBlockName);
        Guard.ThrowIf.Argument.IsNull(destinationBlockName);
        Guard.ThrowIf.Argument.IsNull(database);

        ThrowIfDisposed();
        return Database.Insert(sourceBlockName, destinationBlockName, database.Database, preserveSourceDatabase);
    }

    public void DeepCloneObjects([NotNull] IReadOnlyList<ObjectId> objectIds, ObjectId owner, CadDatabaseCookie destinationDatabase, bool sortByDrawOrder, bool deferXlation = false)
    {
        Guard.ThrowIf.Argument.IsNull(objectIds);
        // The destination cookie is checked for null here, even though its parameter carries no
        // NotNull annotation.
        Guard.ThrowIf.Argument.IsNull(destinationDatabase);

        ThrowIfDisposed();
        // The destination is passed as its inner database, so clones land in the database wrapped
        // by that cookie.
        Database.DeepCloneObjects(objectIds, owner, destinationDatabase.Database, sortByDrawOrder, deferXlation);
    }

    public void WblockCloneObjects([NotNull] IReadOnlyList<ObjectId> objectIds, ObjectId newOwner, CadDatabaseCookie destinationDatabase, DuplicateRecordCloning duplicateRecordCloning, bool sortByDrawOrder, bool deferXlation = false)
    {
        Guard.ThrowIf.Argument.IsNull(objectIds);
        Guard.ThrowIf.Argument.IsNull(destinationDatabase);
        ThrowIfDisposed();
        // duplicateRecordCloning and the draw-order and deferral flags are forwarded unchanged;
        // only nulls and disposal are checked in this wrapper.
        Database.WblockCloneObjects(objectIds, newOwner, destinationDatabase.Database, duplicateRecordCloning, sortByDrawOrder, deferXlation);
    }

    [NotNull]
    public DbIdMappingCookie AbortDeepClone()
    {
        ThrowIfDisposed();
        // The id mapping returned by the database is wrapped and tracked, so it is disposed with
        // this cookie unless released earlier.
        var cookie = new DbIdMappingCookie(Database.AbortDeepClone());
        IdMappingCookies.Add(cookie);
        return cookie;
    }

    public void Audit([NotNull] IDbAuditInfo pInfo)
    {
        Guard.ThrowIf.Argument.IsNull(pInfo);
        ThrowIfDisposed();
        Database.Audit(pInfo);
    }

    public void RestoreOriginalXrefSymbols()
    {
        ThrowIfDisposed();
        Database.RestoreOriginalXrefSymbols();
    }

    public void RestoreForwardingXrefSymbols()
    {
        ThrowIfDisposed();
        Database.RestoreForwardingXrefSymbols();
    }

    public void SetThumbnailBitmap(IntPtr pBmp)
    {
        ThrowIfDisposed();
        Database.SetThumbnailBitmap(pBmp);
    }

    public void SetRetainOriginalThumbnailBitmap(bool retain)
    {
        ThrowIfDisposed();
        Database.SetRetainOriginalThumbnailBitmap(retain);
    }

    public bool SetSecurityParams(SecurityParams secParams, bool bSetDbMod = true)
    {
        ThrowIfDisposed();
        // Returns the wrapped database's result unchanged; bSetDbMod defaults to true.
        return Database.SetSecurityParams(secParams, bSetDbMod);
    }

    public void ResetTimes()
    {
        ThrowIfDisposed();
        Database.ResetTimes();
    }

    public void SetDimstyleData([NotNull] IDbDimStyleTableRecord pRec)
    {
        Guard.ThrowIf.Argument.IsNull(pRec);
        ThrowIfDisposed();
        Database.SetDimstyleData(pRec);
    }

    public void SetDimstyleData(ObjectId id)
    {
        ThrowIfDisposed();
        Database.SetDimstyleData(id);
    }

    public void UpdateExt(bool doBestFit = false)
    {
        ThrowIfDisposed();
        Database.UpdateExt(doBestFit);
    }

    [MustUseReturnValue]
    public bool TryLoadLineTypeFile([NotNull] string ltn, [NotNull] string filename)
    {
        Guard.ThrowIf.Argument.IsNull(ltn);
        Guard.ThrowIf.Argument.IsNull(filename);
        ThrowIfDisposed();
        return Database.TryLoadLineTypeFile(ltn, filename);
    }

    public void SetTablestyle(ObjectId objId)
    {
        ThrowIfDisposed();
        Database.SetTablestyle(objId);
    }

    public void SetMLeaderstyle(ObjectId objId)
    {
        ThrowIfDisposed();
        Database.SetMLeaderstyle(objId);
    }

    public void SetDetailViewStyle(ObjectId objectId)
    {
        ThrowIfDisposed();
        Database.SetDetailViewStyle(objectId);
    }

    public void SetSectionViewStyle(ObjectId objectId)
    {
        ThrowIfDisposed();
        Database.SetSectionViewStyle(objectId);
    }

    public void SetVisualStyle(DatabaseVisualStyle style)
    {
        ThrowIfDisposed();
        Database.SetVisualStyle(style);
    }

    public UndoRecordingCookie DisableUndoRecording()
    {
        ThrowIfDisposed();
        // The undo cookie receives the raw database and is not added to either child list, so the
        // caller alone is responsible for disposing it.
        return new UndoRecordingCookie(Database);
    }

    public void SortByDrawOrder([NotNull] ObjectId[] ids)
    {
        Database.SortByDrawOrder(ids);
    }

    public ObjectId InsertDwgAsBlockViaXref([NotNull] string pathName, [NotNull] string blockName, bool mergeSymbolsWithSameNames = false)
    {
        Guard.ThrowIf.Argument.IsNull(pathName);
        Guard.ThrowIf.Argument.IsNull(blockName);
        ThrowIfDisposed();
        return Database.InsertDwgAsBlockViaXref(pathName, blockName, mergeSymbolsWithSameNames);
    }

    public bool IsValidSymbolName([NotNull] string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        ThrowIfDisposed();
        return Database.IsValidSymbolName(name);
    }

    [NotNull]
    public string RepairSymbolName([NotNull] string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        ThrowIfDisposed();
        // Returns whatever name the wrapped database produces; the guard above rules out a null
        // input.
        return Database.RepairSymbolName(name);
    }

    protected override void FreeManagedResources()
    {
        // A null field means no child of that kind was ever created, so there is nothing to
        // release.
        if (_databaseCookies != null)
        {
            // Database children are disposed in creation order before any id mapping cookies.
            foreach (var database in _databaseCookies)
            {
                database.Dispose();
            }
        }

        if (_idMappingCookies != null)
        {
            // Id mapping cookies are disposed in the order AbortDeepClone created them.
            foreach (var mapping in _idMappingCookies)
            {
                mapping.Dispose();
            }
        }
    }
}
