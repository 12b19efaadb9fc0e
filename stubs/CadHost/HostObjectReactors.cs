// Stand-in for the CAD program's object and database notifications: keeps the reactors of each object and
// each database (the gate's DbObjectReactorInternal / DatabaseReactorInternal) and sends them what happens to
// the in-memory objects: appended, opened for modify, modified (sent at close), erased, copied (deep clone),
// closed, and the change of a header variable. Also the database's save and deep clone with their editor events.
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.DatabaseReactors;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.CadInterop.Services;

namespace CadHost;

internal sealed class HostObjectReactors : IDbObjectReactorRegister, IDisposable
{
    private readonly CadHostApplication _host;
    private readonly Dictionary<HostObject, DbObjectReactorInternal> _objects = new(ReferenceEqualityComparer.Instance);
    private readonly Dictionary<HostDatabase, DatabaseReactorInternal> _databases = new();
    private readonly HashSet<HostObject> _modified = new(ReferenceEqualityComparer.Instance);

    internal HostObjectReactors(CadHostApplication host)
    {
        _host = host;
        Current = this;
    }

    /// <summary>The notifications of the host that runs now (the objects reach it from their members).</summary>
    internal static HostObjectReactors Current { get; private set; }

    public void AddReactor(ICadDbObjectReadOnly dbObject, IDbObjectReactor reactor)
    {
        ThrowIf.Argument.IsNull(dbObject);
        ThrowIf.Argument.IsNull(reactor);
        ReactorsOf(Resolve(dbObject)).AddReactor(reactor);
    }

    public void RemoveReactor(ICadDbObjectReadOnly dbObject, IDbObjectReactor reactor)
    {
        ThrowIf.Argument.IsNull(dbObject);
        ThrowIf.Argument.IsNull(reactor);
        ReactorsOf(Resolve(dbObject)).RemoveReactor(reactor);
    }

    private DbObjectReactorInternal ReactorsOf(HostObject item)
    {
        if (!_objects.TryGetValue(item, out var reactors))
            _objects.Add(item, reactors = new DbObjectReactorInternal(_host.Provider, _host.Logger));
        return reactors;
    }

    private DatabaseReactorInternal ReactorsOf(HostDatabase database)
    {
        if (!_databases.TryGetValue(database, out var reactors))
            _databases.Add(database, reactors = new DatabaseReactorInternal(_host.Provider, _host.Logger));
        return reactors;
    }

    private static HostObject Resolve(ICadDbObjectReadOnly dbObject) => dbObject as HostObject
        ?? (HostDatabase.TryFind(dbObject.ObjectId, out var item) ? item : throw new ArgumentException("The stand-in CAD holds no such object", nameof(dbObject)));

    internal object AddDatabaseReactor(HostDatabase database, IDatabaseReactor reactor)
    {
        ReactorsOf(database).AddDatabaseReactor(reactor);
        return null;
    }

    internal object RemoveDatabaseReactor(HostDatabase database, IDatabaseReactor reactor)
    {
        ReactorsOf(database).RemoveDatabaseReactor(reactor);
        return null;
    }

    private static ICadDbObjectReadOnly Read(HostObject item) => item.As<ICadDbObjectReadOnly>();

    private DbObjectReactorInternal Of(HostObject item) => _objects.GetValueOrDefault(item);

    private DatabaseReactorInternal Of(HostDatabase database) => database == null ? null : _databases.GetValueOrDefault(database);

    /// <summary>An object entered a database.</summary>
    internal void Appended(HostDatabase database, HostObject item) => Of(database)?.ObjectAppended(database.Proxy, Read(item));

    /// <summary>An open object of a database is changed: the first change of an opening is its "opened for modify".</summary>
    internal void Modifying(HostObject item)
    {
        if (item.Database == null || item.Id.IsNull || item.OpenCount == 0 || !_modified.Add(item))
            return;

        Of(item)?.OpenedForModify(Read(item));
        Of(item.Database)?.ObjectOpenedForModify(item.Database.Proxy, Read(item));
    }

    internal void Erased(HostObject item, bool erased)
    {
        Of(item)?.Erased(Read(item), erased);
        Of(item.Database)?.ObjectErased(item.Database.Proxy, Read(item), erased);
    }

    /// <summary>An object was closed: when its last opening ends, a changed object sends "modified" before "closed".</summary>
    internal void Closed(HostObject item)
    {
        if (item.OpenCount == 0 && _modified.Remove(item))
        {
            Of(item)?.Modified(Read(item));
            Of(item.Database)?.ObjectModified(item.Database.Proxy, Read(item));
        }

        Of(item)?.ObjectClosed(item.Id);
    }

    /// <summary>Sets a header variable of a database, with the database reactors' "will change" and "changed".</summary>
    internal object SetHeaderVariable(HostObject database, string variable, string member, object value)
    {
        Of(database.Database)?.HeaderSysVarWillChange(database.Database.Proxy, variable);
        database.Values[member] = value;
        Of(database.Database)?.HeaderSysVarChanged(database.Database.Proxy, variable);
        return null;
    }

    /// <summary>Saves a database to a drawing file, with the editor reactors' "begin save" and "save complete".</summary>
    internal object SaveAs(HostObject database, string fileName)
    {
        ThrowIf.Argument.IsNull(fileName);
        _host.EditorReactor.BeginSave(database.Database.Proxy, fileName, false);
        HostDrawingFile.Write(database.Database, fileName);
        database.Values["Filename"] = fileName;
        _host.EditorReactor.SaveComplete(database.Database.Proxy, fileName, false);
        return null;
    }

    /// <summary>Copies objects, with what they own, into an owner: editor reactors hear the deep clone, each source object's reactors its copy.</summary>
    internal object DeepClone(HostObject source, IReadOnlyList<ObjectId> ids, ObjectId ownerId, ICadDatabase destination)
    {
        ThrowIf.Argument.IsNull(ids);
        ThrowIf.Argument.IsNull(destination);
        var owner = HostDatabase.Find(ownerId);
        if (!owner.Database.Id.Equals(destination.Id))
            throw new ArgumentException($"{owner} is not in the destination database", nameof(ownerId));

        var mapping = new HostIdMapping(source.Database.Proxy, destination);
        using var cookie = new DbIdMappingCookie(mapping);
        _host.EditorReactor.BeginDeepClone(destination, cookie);
        try
        {
            owner.ThrowIfNotWritable();
            foreach (var id in ids)
                Clone(HostDatabase.Find(id), owner, mapping);
        }
        catch
        {
            _host.EditorReactor.AbortDeepClone(cookie);
            throw;
        }

        _host.EditorReactor.EndDeepClone(cookie);
        return null;
    }

    private void Clone(HostObject original, HostObject owner, HostIdMapping mapping)
    {
        var copy = HostObject.Create(original.Kind);
        foreach (var (name, value) in original.Values)
            copy.Values[name] = value;
        copy.AddTo(owner.Database, owner.Id);
        owner.Children.Add(copy.Id);
        mapping.Pairs.Add(new DbIdPair(original.Id, copy.Id, true));
        foreach (var child in original.Children.ToList())
            Clone(HostDatabase.Find(child), copy, mapping);
        Of(original)?.Copied(Read(original), Read(copy));
    }

    public void Dispose()
    {
        foreach (var reactors in _objects.Values)
            reactors.Dispose();
        foreach (var reactors in _databases.Values)
            reactors.Dispose();
        if (Current == this)
            Current = null;
    }
}

/// <summary>The ids a deep clone of the stand-in CAD mapped, source to copy.</summary>
internal sealed class HostIdMapping(ICadDatabase original, ICadDatabase destination) : IDbIdMapping
{
    internal List<DbIdPair> Pairs { get; } = new();

    public ICadDatabase OriginalDatabase => original;

    public ICadDatabase DestinationDatabase { get; set; } = destination;

    public IEnumerator<DbIdPair> GetEnumerator() => Pairs.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}
