// Stand-in for the CAD program's database objects: one in-memory object that serves any of the gate's
// object interfaces. It keeps what it is given (properties, Set.../getter pairs, creation arguments), holds
// the object's id, handle, owner, open count and erase state, and hands the members a job needs to the
// behaviour of its kind (tables, block records, dictionaries, ...). Members that no job calls throw.
using System.Reflection;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace CadHost;

/// <summary>The host's member for one name: gets the object, the called method and its arguments.</summary>
internal delegate object HostMember(HostObject self, MethodInfo method, object[] args);

public class HostObject : DispatchProxy
{
    private static long _lastId;
    private Dictionary<string, HostMember> _members;

    /// <summary>The interface the object was created as (the public one, e.g. IDbLine).</summary>
    internal Type Kind { get; private set; }

    internal HostDatabase Database { get; set; }

    internal ObjectId Id { get; private set; }

    internal ulong Handle { get; private set; }

    internal ObjectId Owner { get; set; }

    internal bool Erased { get; set; }

    internal int OpenCount { get; set; }

    internal OpenMode Mode { get; set; } = OpenMode.ForWrite;

    /// <summary>What the object holds, by member name.</summary>
    internal Dictionary<string, object> Values { get; } = new();

    /// <summary>The ids the object owns, in order: entities of a block, records of a table, vertices, ...</summary>
    internal List<ObjectId> Children { get; } = new();

    /// <summary>The names of the children of a table or dictionary.</summary>
    internal Dictionary<string, ObjectId> Names { get; } = new(StringComparer.OrdinalIgnoreCase);

    internal T Get<T>(string name, T fallback = default) => Values.TryGetValue(name, out var value) ? (T)value : fallback;

    internal static HostObject Create(Type kind, Dictionary<string, HostMember> members = null)
    {
        var proxy = (HostObject)HostProxyTypes.Create(HostKinds.InternalOf(kind), typeof(HostObject));
        proxy.Kind = HostKinds.PublicOf(kind);
        proxy._members = members ?? HostKinds.MembersOf(proxy.Kind);
        return proxy;
    }

    internal T As<T>() => (T)(object)this;

    /// <summary>Gives the object its id and handle when it enters a database.</summary>
    internal void AddTo(HostDatabase database, ObjectId owner)
    {
        Database = database;
        Owner = owner;
        if (Id.IsNull)
        {
            Id = new ObjectId((nint)Interlocked.Increment(ref _lastId));
            if (Handle == 0)
                Handle = (ulong)Id.Id;
        }

        database.Register(this);
    }

    /// <summary>Keeps the handle a drawing file gave; the id is given anew when the object enters the database.</summary>
    internal void Restore(ulong handle) => Handle = handle;

    internal void ThrowIfNotWritable()
    {
        if (OpenCount > 0 && Mode != OpenMode.ForWrite)
            throw new InvalidOperationException($"{Kind.Name} {Id} is not open for write");
    }

    protected override object Invoke(MethodInfo method, object[] args)
    {
        if (_members.TryGetValue(method.Name, out var member) || HostKinds.Common.TryGetValue(method.Name, out member))
            return member(this, method, args);

        return Property(method, args);
    }

    /// <summary>A property, or a Set.../getter pair, keeps what it is given.</summary>
    private object Property(MethodInfo method, object[] args)
    {
        var name = method.Name;
        var parameters = method.GetParameters();
        if (name.StartsWith("set_", StringComparison.Ordinal) || (name.StartsWith("Set", StringComparison.Ordinal) && method.ReturnType == typeof(void) && args.Length > 0))
        {
            ThrowIfNotWritable();
            Values[name.StartsWith("set_", StringComparison.Ordinal) ? name[4..] : name[3..]] =
                parameters.Length > 1 && parameters[1].HasDefaultValue ? args[0] : args.Length == 1 ? args[0] : args;
            return null;
        }

        var key = name.StartsWith("get_", StringComparison.Ordinal) ? name[4..] : name.StartsWith("Get", StringComparison.Ordinal) ? name[3..] : name;
        if (parameters.Length > 0 && parameters.All(p => p.IsOut) && Values.TryGetValue(key, out var stored) && stored is object[] all)
        {
            Array.Copy(all, args, args.Length);
            return null;
        }

        if (method.ReturnType != typeof(void) && parameters.All(p => p.HasDefaultValue))
        {
            if (Values.TryGetValue(key, out var value))
                return value;
            if (!method.ReturnType.IsValueType || parameters.Length > 0 && parameters.All(p => p.IsOut))
                throw NotServed(method);
            return Activator.CreateInstance(method.ReturnType);
        }

        throw NotServed(method);
    }

    internal Exception NotServed(MethodInfo method) =>
        new NotSupportedException($"{Kind.Name}.{method.Name} is not served by the stand-in CAD");

    public override string ToString() => $"{Kind.Name} {Id}";
}
