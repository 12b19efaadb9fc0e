// Stand-in for the CAD program's object kinds: what each kind of in-memory object does beyond keeping
// its properties (ids and open state of every object, table and dictionary lookups, block contents, vertices).
using System.Reflection;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;
using Prisarix.CadInterop.Objects.Primitives.MText;

namespace CadHost;

internal static class HostKinds
{
    private static readonly Assembly Gate = typeof(ICadDbObject).Assembly;

    /// <summary>What every object does.</summary>
    internal static readonly Dictionary<string, HostMember> Common = new()
    {
        ["get_ObjectId"] = (self, _, _) => self.Id,
        ["OwnerId"] = (self, _, _) => self.Owner,
        ["SetOwnerId"] = (self, _, args) => self.Owner = (ObjectId)args[0],
        ["Handle"] = (self, _, _) => new DbHandle(self.Handle),
        ["GetDatabase"] = (self, _, _) => new CadDatabaseCookie(self.Database.Proxy),
        ["IsErased"] = (self, _, _) => self.Erased,
        ["Erase"] = (self, _, args) =>
        {
            self.ThrowIfNotWritable();
            self.Erased = (bool)args[0];
            HostObjectReactors.Current?.Erased(self, self.Erased);
            return null;
        },
        ["Close"] = (self, _, _) =>
        {
            if (self.OpenCount == 0)
                throw new InvalidOperationException($"{self} is not open");
            self.OpenCount--;
            HostObjectReactors.Current?.Closed(self);
            return null;
        },
        ["get_IsOpen"] = (self, _, _) => self.OpenCount > 0,
        ["get_OpenCount"] = (self, _, _) => self.OpenCount,
        ["WasOpened"] = (self, _, _) => self.OpenCount++,
        ["IsReadEnabled"] = (self, _, _) => self.OpenCount > 0,
        ["IsWriteEnabled"] = (self, _, _) => self.OpenCount > 0 && self.Mode == OpenMode.ForWrite,
        ["UpgradeOpen"] = (self, _, _) => self.Mode = OpenMode.ForWrite,
        ["DowngradeOpen"] = (self, _, _) => self.Mode = OpenMode.ForRead,
        ["get_IsPersistent"] = (self, _, _) => !self.Id.IsNull,
        ["BlockId"] = (self, _, _) => self.Owner,
        ["GetGeomExtents"] = (self, method, _) => HostExtents.TryOf(self, out var extents) ? extents : throw self.NotServed(method),
        ["NewIterator"] = (self, _, args) => new HostIds(self.Children.Where(id =>
            args.Length == 0 || !(bool)args[0] || HostDatabase.TryFind(id, out var child) && !child.Erased).ToList()),
    };

    /// <summary>What a symbol table does: records by name.</summary>
    private static readonly Dictionary<string, HostMember> SymbolTable = new()
    {
        ["Has"] = (self, _, args) => self.Names.ContainsKey((string)args[0]),
        ["GetAt"] = (self, _, args) =>
            self.Names.TryGetValue((string)args[0], out var id) && ((bool)args[1] || !HostDatabase.Find(id).Erased) ? id : ObjectId.Null,
        ["Add"] = (self, _, args) => AddRecord(self, (HostObject)args[0]),
        ["NewSymbolTableEntry"] = (self, method, _) => HostEntries.Current.SymbolTable(self, method),
        ["NewDimStyleTableEntry"] = (self, method, _) => HostEntries.Current.SymbolTable(self, method),
        ["NewBlockTableEntry"] = (self, method, _) => HostEntries.Current.BlockTable(self, method),
        ["SpaceRecordId"] = (self, _, _) => self.Names[HostDatabase.ModelSpace],
        ["PaperSpaceId"] = (self, _, _) => self.Names[HostDatabase.PaperSpace],
    };

    /// <summary>What a block table record does: holds entities.</summary>
    private static readonly Dictionary<string, HostMember> BlockRecord = new()
    {
        ["NewEntry"] = (self, method, _) => HostEntries.Current.BlockTableRecord(self, method),
        ["AppendDbEntity"] = (self, _, args) => Append(self, HostCustomObjects.StateOf(args[0])),
    };

    /// <summary>What a dictionary does: entries by key.</summary>
    private static readonly Dictionary<string, HostMember> Dictionary = new()
    {
        ["SetAt"] = (self, _, args) => SetAt(self, (string)args[0], HostCustomObjects.StateOf(args[1])),
        ["GetAt"] = (self, _, args) => self.Names.GetValueOrDefault((string)args[0]),
        ["Has"] = (self, _, args) => args[0] is string key ? self.Names.ContainsKey(key) : self.Children.Contains((ObjectId)args[0]),
        ["NameAt"] = (self, _, args) => self.Names.First(p => p.Value.Equals((ObjectId)args[0])).Key,
        ["NumEntries"] = (self, _, _) => self.Children.Count,
        ["Remove"] = (self, _, args) =>
        {
            self.ThrowIfNotWritable();
            var id = args[0] is string key ? self.Names.GetValueOrDefault(key) : (ObjectId)args[0];
            if (!self.Children.Remove(id))
                throw new ArgumentException($"{args[0]} is not in the dictionary");
            self.Names.Remove(self.Names.First(p => p.Value.Equals(id)).Key);
            return id;
        },
        ["NewEntry"] = (self, method, args) =>
            HostEntries.Current.Dictionary(new DbDictionaryEntryData(self.As<IDbDictionaryInternal>(), (string)args[0]), method),
    };

    /// <summary>What an entity made of vertices (3D polyline, polygon mesh, polyface mesh) does.</summary>
    private static readonly Dictionary<string, HostMember> Vertices = new()
    {
        ["NewEntry"] = (self, method, _) => HostEntries.Current.Vertices(self, method),
        ["NewVertexEntry"] = (self, method, _) => HostEntries.Current.PolyFaceVertices(self, method),
        ["NewFaceEntry"] = (self, method, _) => HostEntries.Current.PolyFaceFaces(self, method),
        ["AppendVertex"] = (self, _, args) => Append(self, (HostObject)args[0]),
        ["AppendFace"] = (self, _, args) => Append(self, (HostObject)args[0]),
        ["get_NumVertices"] = (self, _, _) => (short)Owned<IDbVertex>(self).Count,
        ["get_NumFaces"] = (self, _, _) => (short)Owned<IDbFaceRecord>(self).Count,
        ["VertexIterator"] = (self, _, _) => new HostIds(Owned<IDbVertex>(self)),
        ["FaceIterator"] = (self, _, _) => new HostIds(Owned<IDbFaceRecord>(self)),
    };

    private static readonly Dictionary<string, HostMember> None = new();

    private static readonly Dictionary<Type, Dictionary<string, HostMember>> ByKind = new()
    {
        [typeof(IDbSymbolTable)] = SymbolTable,
        [typeof(IDbBlockTableRecord)] = BlockRecord,
        [typeof(IDbDictionary)] = Dictionary,
        [typeof(IDb3DPolyline)] = Vertices,
        [typeof(IDbPolygonMesh)] = Vertices,
        [typeof(IDbPolyFaceMesh)] = Vertices,
        [typeof(IDbFace)] = HostFaces.Face,
        [typeof(IDbFaceRecord)] = HostFaces.FaceRecord,
        [typeof(IDbMText)] = HostPrimitives.MText,
        [typeof(IDbPolyline)] = HostPrimitives.Polyline,
    };

    internal static Dictionary<string, HostMember> MembersOf(Type kind) =>
        ByKind.FirstOrDefault(p => p.Key.IsAssignableFrom(kind)).Value ?? None;

    /// <summary>The gate's internal twin of a public object interface (IDbLine -> IDbLineInternal), where it has one.</summary>
    internal static Type InternalOf(Type kind) =>
        kind.Name.EndsWith("Internal", StringComparison.Ordinal) ? kind : Gate.GetType($"{kind.Namespace}.{kind.Name}Internal") ?? kind;

    /// <summary>The public interface of an object interface (IDbLineInternal -> IDbLine).</summary>
    internal static Type PublicOf(Type kind) =>
        kind.Name.EndsWith("Internal", StringComparison.Ordinal) ? kind.GetInterfaces().First(i => i.Name + "Internal" == kind.Name) : kind;

    private static List<ObjectId> Owned<T>(HostObject owner) =>
        owner.Children.Where(id => HostDatabase.TryFind(id, out var child) && !child.Erased && typeof(T).IsAssignableFrom(child.Kind)).ToList();

    private static ObjectId AddRecord(HostObject table, HostObject record)
    {
        table.ThrowIfNotWritable();
        var name = record.Get<string>("Name") ?? throw new ArgumentException("A symbol table record needs a name");
        if (table.Names.ContainsKey(name))
            throw new ArgumentException($"{table.Kind.Name} already has {name}");

        record.AddTo(table.Database, table.Id);
        table.Children.Add(record.Id);
        table.Names[name] = record.Id;
        return record.Id;
    }

    private static object Append(HostObject owner, HostObject entity)
    {
        owner.ThrowIfNotWritable();
        entity.AddTo(owner.Database, owner.Id);
        owner.Children.Add(entity.Id);
        return null;
    }

    private static object SetAt(HostObject dictionary, string key, HostObject value)
    {
        dictionary.ThrowIfNotWritable();
        if (dictionary.Names.TryGetValue(key, out var old))
            dictionary.Children.Remove(old);

        value.AddTo(dictionary.Database, dictionary.Id);
        dictionary.Children.Add(value.Id);
        dictionary.Names[key] = value.Id;
        return null;
    }
}

/// <summary>The ids an iterator of the stand-in CAD goes through.</summary>
internal sealed class HostIds(List<ObjectId> ids) : IDbObjectEnumerable
{
    public IEnumerator<ObjectId> GetEnumerator() => ids.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}
