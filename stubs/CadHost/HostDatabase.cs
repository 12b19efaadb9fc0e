// Stand-in for the CAD program's drawing database: an in-memory store of objects by id, with the
// tables a new drawing starts with, registered with the gate's database provider while it is open.
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.DatabaseReactors;
using Prisarix.CadInterop.Services;

namespace CadHost;

internal sealed class HostDatabase
{
    internal const string ModelSpace = "*Model_Space";
    internal const string PaperSpace = "*Paper_Space";

    private static readonly Dictionary<ObjectId, HostObject> All = new();
    private readonly List<HostObject> _objects = new();
    private ICadDatabaseProviderInternal _provider;
    private ulong _handseed;

    private HostDatabase()
    {
        Proxy = HostObject.Create(typeof(ICadDatabase), DatabaseMembers).As<ICadDatabase>();
        Self.Database = this;
        Self.Values["Id"] = new CadDatabaseId();
        Self.Values["LtScale"] = 1.0;
        Self.Values["Filename"] = string.Empty;
    }

    internal ICadDatabase Proxy { get; }

    internal HostObject Self => (HostObject)(object)Proxy;

    internal CadDatabaseId Id => Proxy.Id;

    internal bool UndoRecording { get; private set; } = true;

    internal IReadOnlyList<HostObject> Objects => _objects;

    private static readonly Dictionary<string, HostMember> DatabaseMembers = new()
    {
        ["TryDisableUndoRecording"] = (self, _, args) =>
        {
            var database = self.Database;
            var disable = (bool)args[0];
            if (database.UndoRecording != disable)
                return false;
            database.UndoRecording = !disable;
            return true;
        },
        ["ApproxNumObjects"] = (self, _, _) => self.Database._objects.Count,
        ["ClassDxfName"] = (_, _, args) => HostCustomObjects.Current.DxfName((CadObjectDescriptor)args[0]),
        ["GetCurrentSpaceId"] = (self, _, _) => self.Database.Space(ModelSpace).Id,
        ["Handseed"] = (self, _, _) => new DbHandle(self.Database._handseed + 1),
        ["AddDatabaseReactor"] = (self, _, args) => HostObjectReactors.Current.AddDatabaseReactor(self.Database, (IDatabaseReactor)args[0]),
        ["RemoveDatabaseReactor"] = (self, _, args) => HostObjectReactors.Current.RemoveDatabaseReactor(self.Database, (IDatabaseReactor)args[0]),
        ["SetLtScale"] = (self, _, args) => HostObjectReactors.Current.SetHeaderVariable(self, "LTSCALE", "LtScale", args[0]),
        ["SaveAs"] = (self, _, args) => HostObjectReactors.Current.SaveAs(self, (string)args[0]),
        ["DeepCloneObjects"] = (self, _, args) => HostObjectReactors.Current.DeepClone(self, (IReadOnlyList<ObjectId>)args[0], (ObjectId)args[1], (ICadDatabase)args[2]),
    };

    /// <summary>A database with no objects, which a drawing file fills.</summary>
    internal static HostDatabase CreateEmpty() => new();

    /// <summary>A new drawing: block table with model and paper space, layer "0", text style "Standard", line types, named objects.</summary>
    internal static HostDatabase CreateNew()
    {
        var database = new HostDatabase();
        var blockTable = database.AddRoot(typeof(IDbBlockTable), "DbBlockTableId");
        database.AddRecord(blockTable, typeof(IDbBlockTableRecord), ModelSpace);
        database.AddRecord(blockTable, typeof(IDbBlockTableRecord), PaperSpace);
        var layers = database.AddRoot(typeof(IDbLayerTable), "LayerTableId");
        database.Self.Values["LayerZero"] = database.AddRecord(layers, typeof(IDbLayerTableRecord), "0");
        var styles = database.AddRoot(typeof(IDbTextStyleTable), "TextStyleTableId");
        database.Self.Values["CurrentTextStyleId"] = database.AddRecord(styles, typeof(IDbTextStyleTableRecord), "Standard");
        var lineTypes = database.AddRoot(typeof(IDbLineTypeTable), "LineTypeTableId");
        database.AddRecord(lineTypes, typeof(IDbLineTypeTableRecord), "ByBlock");
        database.AddRecord(lineTypes, typeof(IDbLineTypeTableRecord), "ByLayer");
        database.Self.Values["LineTypeContinuousId"] = database.AddRecord(lineTypes, typeof(IDbLineTypeTableRecord), "Continuous");
        database.AddRoot(typeof(IDbDictionary), "NamedObjectsDictionaryId");
        return database;
    }

    private HostObject AddRoot(Type kind, string idName)
    {
        var root = HostObject.Create(kind);
        root.AddTo(this, ObjectId.Null);
        Self.Values[idName] = root.Id;
        return root;
    }

    private ObjectId AddRecord(HostObject table, Type kind, string name)
    {
        var record = HostObject.Create(kind);
        record.Values["Name"] = name;
        table.Names[name] = RegisterChild(table, record);
        return record.Id;
    }

    private ObjectId RegisterChild(HostObject owner, HostObject child)
    {
        child.AddTo(this, owner.Id);
        owner.Children.Add(child.Id);
        return child.Id;
    }

    internal HostObject Space(string name) => Find(Find(Proxy.GetDbBlockTableId()).Names[name]);

    /// <summary>Takes an object into the database; the gate's provider learns its id while the database is registered.</summary>
    internal void Register(HostObject item)
    {
        if (!All.TryAdd(item.Id, item))
            return;

        _objects.Add(item);
        _handseed = Math.Max(_handseed, item.Handle);
        _provider?.AddObjectId(Id, item.Id);
        HostObjectReactors.Current?.Appended(this, item);
    }

    /// <summary>The handle the next object of this database gets.</summary>
    internal ulong NextHandle() => ++_handseed;

    internal static bool TryFind(ObjectId id, out HostObject item) => All.TryGetValue(id, out item);

    internal static HostObject Find(ObjectId id) =>
        TryFind(id, out var item) ? item : throw new ArgumentException($"The stand-in CAD holds no object {id}");

    /// <summary>Registers the database with the gate's provider, as a CAD does when it opens or creates one.</summary>
    internal void Open(ICadDatabaseProviderInternal provider)
    {
        _provider = provider;
        provider.AddDatabase(Proxy);
        provider.AddObjectIdsFromDatabase(Proxy);
    }

    /// <summary>Removes the database from the gate's provider and its objects from the store.</summary>
    internal void Release()
    {
        _provider?.RemoveDatabase(Id);
        _provider = null;
        foreach (var item in _objects)
            All.Remove(item.Id);
    }
}
