// Stand-in for the CAD program's drawing files: a plain text form of what an in-memory database holds,
// one object a line (a JSON record: kind, handle, owner, erase state, children, names, values, and what a plug-in's
// object filed). Objects get fresh ids when read; the references between them (owner, children, names, ObjectId
// values, pointers a plug-in's object filed) go by handle.
using System.Text.Json;
using System.Text.Json.Serialization;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace CadHost;

internal static class HostDrawingFile
{
    private static readonly System.Reflection.Assembly Gate = typeof(ICadDbObject).Assembly;

    /// <summary>One object of a drawing file; the first line of a file is the database itself (handle 0).</summary>
    internal sealed record Line(string Kind, ulong Handle, ulong Owner, bool Erased, ulong[] Children,
        Dictionary<string, ulong> Names, Dictionary<string, Value> Values, string Custom = null);

    /// <summary>A value with the name of its type, so that it is read back as what it was.</summary>
    internal sealed record Value(string Type, JsonElement? Data);

    internal static void Write(HostDatabase database, string path)
    {
        ThrowIf.Argument.IsNull(database);
        ThrowIf.Argument.IsNull(path);
        var handles = new HandleConverter(database.Objects.ToDictionary(o => o.Id, o => o.Handle));
        var options = Options(handles);
        var lines = new List<string> { Serialize(database.Self, 0, options, false) };
        // Even for a .dxf path the file is these JSON lines, not DXF as the CAD program writes it;
        // the extension only reaches the plug-in's filer.
        lines.AddRange(database.Objects.Select(o => Serialize(o, o.Handle, options, Dxf(path))));
        File.WriteAllLines(path, lines);
    }

    internal static HostDatabase Read(string path)
    {
        ThrowIf.Argument.IsNull(path);
        var lines = File.ReadAllLines(path).Where(l => l.Length > 0).Select(l => JsonSerializer.Deserialize<Line>(l)).ToList();
        var database = HostDatabase.CreateEmpty();
        var objects = new Dictionary<ulong, HostObject> { [0] = database.Self };
        foreach (var line in lines.Skip(1))
        {
            var item = line.Custom != null
                ? HostCustomFiler.Create(line.Custom)
                : HostObject.Create(Gate.GetType(line.Kind) ?? throw new InvalidDataException($"{path}: unknown kind {line.Kind}"));
            item.Restore(line.Handle);
            item.AddTo(database, ObjectId.Null);
            objects.Add(line.Handle, item);
        }

        var handles = new HandleConverter(objects.Values.Where(o => o.Handle != 0).ToDictionary(o => o.Id, o => o.Handle));
        var options = Options(handles);
        foreach (var line in lines)
        {
            var item = objects[line.Handle];
            item.Owner = handles.IdOf(line.Owner);
            item.Erased = line.Erased;
            item.Children.AddRange(line.Children.Select(handles.IdOf));
            foreach (var (name, handle) in line.Names)
                item.Names[name] = handles.IdOf(handle);
            foreach (var (name, value) in line.Values)
                item.Values[name] = Deserialize(value, options);
        }

        // A plug-in's object reads its fields when every object of the drawing is there for its pointers.
        foreach (var line in lines.Where(l => l.Custom != null))
            HostCustomFiler.Read(line.Custom, objects[line.Handle], Dxf(path));

        database.Self.Values["Filename"] = path;
        return database;
    }

    private static bool Dxf(string path) => Path.GetExtension(path).Equals(".dxf", StringComparison.OrdinalIgnoreCase);

    private static string Serialize(HostObject item, ulong handle, JsonSerializerOptions options, bool dxf)
    {
        var handles = (HandleConverter)options.Converters[0];
        var line = new Line(item.Kind.FullName, handle, item.Owner.IsNull ? 0 : handles.HandleOf(item.Owner), item.Erased,
            item.Children.Select(handles.HandleOf).ToArray(),
            item.Names.ToDictionary(p => p.Key, p => handles.HandleOf(p.Value)),
            item.Values.Where(p => Fileable(p.Value)).ToDictionary(p => p.Key, p => Serialize(p.Value, options)), HostCustomFiler.Write(item, dxf));
        return JsonSerializer.Serialize(line);
    }

    /// <summary>What the stand-in files: values, not live objects of the session (the database id, reactors, ...).</summary>
    private static bool Fileable(object value) => value switch
    {
        null => true,
        object[] values => values.All(Fileable),
        _ => value.GetType().IsValueType || value is string || value.GetType().IsArray && value.GetType().GetElementType()!.IsValueType,
    };

    private static Value Serialize(object value, JsonSerializerOptions options) => value switch
    {
        null => new Value(null, null),
        object[] values => new Value(typeof(object[]).FullName, JsonSerializer.SerializeToElement(values.Select(v => Serialize(v, options)).ToArray())),
        _ => new Value(value.GetType().FullName, JsonSerializer.SerializeToElement(value, value.GetType(), options)),
    };

    private static object Deserialize(Value value, JsonSerializerOptions options)
    {
        if (value.Type == null)
            return null;
        if (value.Type == typeof(object[]).FullName)
            return value.Data!.Value.Deserialize<Value[]>().Select(v => Deserialize(v, options)).ToArray();

        var type = Type.GetType(value.Type) ?? Gate.GetType(value.Type) ?? throw new InvalidDataException($"Unknown value type {value.Type}");
        return value.Data!.Value.Deserialize(type, options);
    }

    private static JsonSerializerOptions Options(HandleConverter handles) => new()
    {
        Converters = { handles, new GateValueConverter() },
        IncludeFields = false,
    };

    /// <summary>Files an ObjectId as the handle of its object and reads it back as the id the object has now.</summary>
    private sealed class HandleConverter(Dictionary<ObjectId, ulong> handles) : JsonConverter<ObjectId>
    {
        private readonly Dictionary<ulong, ObjectId> _ids = handles.ToDictionary(p => p.Value, p => p.Key);

        internal ulong HandleOf(ObjectId id) => id.IsNull ? 0 : handles.TryGetValue(id, out var handle) ? handle : 0;

        internal ObjectId IdOf(ulong handle) => handle == 0 ? ObjectId.Null : _ids.GetValueOrDefault(handle);

        public override ObjectId Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => IdOf(reader.GetUInt64());

        public override void Write(Utf8JsonWriter writer, ObjectId value, JsonSerializerOptions options) => writer.WriteNumberValue(HandleOf(value));
    }

    /// <summary>The gate's read-only value types (points, vectors, matrices, colours): their properties, read back through their constructor.</summary>
    private sealed class GateValueConverter : JsonConverterFactory
    {
        public override bool CanConvert(Type typeToConvert) =>
            typeToConvert.IsValueType && !typeToConvert.IsEnum && typeToConvert.Assembly == Gate && typeToConvert != typeof(ObjectId) && Constructor(typeToConvert) != null;

        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options) =>
            (JsonConverter)Activator.CreateInstance(typeof(Converter<>).MakeGenericType(typeToConvert));

        private static System.Reflection.ConstructorInfo Constructor(Type type) => type.GetConstructors()
            .Where(c => c.GetParameters().Length > 0 && c.GetParameters().All(p => Property(type, p.Name) != null))
            .MaxBy(c => c.GetParameters().Length);

        private static System.Reflection.PropertyInfo Property(Type type, string name) =>
            type.GetProperty(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);

        private sealed class Converter<T> : JsonConverter<T>
        {
            private readonly System.Reflection.ConstructorInfo _constructor = Constructor(typeof(T));

            public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                var data = JsonElement.ParseValue(ref reader);
                var args = _constructor.GetParameters()
                    .Select(p => data.GetProperty(Property(typeof(T), p.Name).Name).Deserialize(p.ParameterType, options)).ToArray();
                return (T)_constructor.Invoke(args);
            }

            public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
            {
                writer.WriteStartObject();
                foreach (var parameter in _constructor.GetParameters())
                {
                    var property = Property(typeof(T), parameter.Name);
                    writer.WritePropertyName(property.Name);
                    JsonSerializer.Serialize(writer, property.GetValue(value), property.PropertyType, options);
                }

                writer.WriteEndObject();
            }
        }
    }
}
