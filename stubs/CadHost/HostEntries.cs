// Stand-in for the CAD program's entry scope: the gate's entry factories, made for a command and closed at
// its end, when each checks that every object created through its entries was closed.
using System.Reflection;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Entries;
using Prisarix.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;
using Prisarix.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;
using Prisarix.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;
using Prisarix.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;
using Prisarix.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;
using Prisarix.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries;
using Prisarix.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;

namespace CadHost;

internal sealed class HostEntries : IDisposable
{
    private readonly DbSymbolTableEntryFactoryProvider _symbolTables = new();
    private readonly DbBlockTableEntryFactoryProvider _blockTables = new();
    private readonly DbBlockTableRecordEntryFactoryProvider _blockTableRecords = new();
    private readonly DbDictionaryEntryFactoryProvider _dictionaries = new();
    private readonly Db3DPolylineEntryFactoryProvider _polylines = new();
    private readonly DbPolygonMeshEntryFactoryProvider _polygonMeshes = new();
    private readonly DbPolyFaceMeshEntryFactoryProvider _polyFaceMeshes = new();
    private readonly List<IDisposable> _open = new();
    private readonly Dictionary<Type, object> _factories = new();

    internal HostEntries(ICadPrimitivesFactoryInternal factory)
    {
        foreach (var provider in new EntryFactoryProviderBase[] { _symbolTables, _blockTables, _blockTableRecords, _dictionaries, _polylines, _polygonMeshes, _polyFaceMeshes })
            provider.CadPrimitivesFactoryInternal = factory;
        Current = this;
    }

    /// <summary>The entry scope of the host that runs now.</summary>
    internal static HostEntries Current { get; private set; }

    internal object SymbolTable(HostObject table, MethodInfo method) => Create(() => _symbolTables.Provide(), table.As<IDbSymbolTableInternal>(), method);

    internal object BlockTable(HostObject table, MethodInfo method) => Create(() => _blockTables.Provide(), table.As<IDbBlockTableInternal>(), method);

    internal object BlockTableRecord(HostObject record, MethodInfo method) => Create(() => _blockTableRecords.Provide(), record.As<IDbBlockTableRecordInternal>(), method);

    internal object Dictionary(DbDictionaryEntryData data, MethodInfo method) => Create(() => _dictionaries.Provide(), data, method);

    internal object Vertices(HostObject entity, MethodInfo method) => entity.Kind == typeof(IDb3DPolyline)
        ? Create(() => _polylines.Provide(), entity.As<IDb3DPolylineInternal>(), method)
        : Create(() => _polygonMeshes.Provide(), entity.As<IDbPolygonMeshInternal>(), method);

    internal object PolyFaceVertices(HostObject mesh, MethodInfo method) => Create(() => _polyFaceMeshes.ProvideVertexEntryFactory(), mesh.As<IDbPolyFaceMeshInternal>(), method);

    internal object PolyFaceFaces(HostObject mesh, MethodInfo method) => Create(() => _polyFaceMeshes.ProvideFaceEntryFactory(), mesh.As<IDbPolyFaceMeshInternal>(), method);

    /// <summary>Creates an entry of the called method's type through the factory of this command.</summary>
    private object Create<TFactory, TArgument>(Func<TFactory> provide, TArgument argument, MethodInfo method)
        where TFactory : class, IDisposable
    {
        if (!_factories.TryGetValue(typeof(TFactory), out var factory))
        {
            factory = provide();
            _factories.Add(typeof(TFactory), factory);
            _open.Add((IDisposable)factory);
        }

        var create = typeof(TFactory).GetMethods().Single(m => m is { Name: "Create", IsPublic: true } && m.GetParameters().Length == 1);
        try
        {
            return create.MakeGenericMethod(method.GetGenericArguments()).Invoke(factory, [argument]);
        }
        catch (TargetInvocationException e) when (e.InnerException != null)
        {
            throw e.InnerException;
        }
    }

    /// <summary>Ends the command's entries: each factory checks that what it created was closed.</summary>
    internal void Close()
    {
        var factories = _open.ToList();
        _open.Clear();
        _factories.Clear();
        foreach (var factory in factories)
            factory.Dispose();
    }

    public void Dispose() => Close();
}
