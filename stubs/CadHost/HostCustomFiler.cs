// Stand-in for the CAD program's DWG and DXF filers of plug-in objects: keeps what a custom object's
// Dwg/DxfOutFields write as typed values in one text line, and hands them back to Dwg/DxfInFields.
using System.Globalization;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;

namespace CadHost;

internal sealed class HostCustomFiler : IDbFiler
{
    private readonly List<(string Type, string Text)> _values = new();
    private readonly HostDatabase _database;
    private int _next;

    private HostCustomFiler(HostDatabase database) => _database = database;

    /// <summary>
    /// Files a custom object out: "class field field ...", or <c>null</c> when the object is not a plug-in's.
    /// A DXF filer is used for .dxf drawings, a DWG filer otherwise.
    /// </summary>
    internal static string Write(HostObject item, bool dxf)
    {
        ThrowIf.Argument.IsNull(item);
        var custom = HostCustomObjects.InstanceOf(item);
        if (custom == item)
            return null;

        var filer = new HostCustomFiler(item.Database);
        switch (custom)
        {
            case CadDbEntityBase entity when dxf:
                entity.DxfOutFieldsInternal(filer);
                break;
            case CadDbEntityBase entity:
                entity.DwgOutFieldsInternal(filer);
                break;
            case CadDbObjectBase dbObject when dxf:
                dbObject.DxfOutFieldsInternal(filer);
                break;
            default:
                ((CadDbObjectBase)custom).DwgOutFieldsInternal(filer);
                break;
        }

        return string.Join(" ", filer._values.Select(v => $"{v.Type}:{v.Text}").Prepend(HostCustomObjects.ControllerOf(custom).Type.DwgClassName));
    }

    /// <summary>Creates the registered class of what <see cref="Write" /> gave, as the CAD does when it meets the object in a drawing.</summary>
    internal static HostObject Create(string line)
    {
        ThrowIf.Argument.IsNull(line);
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
            throw new InvalidDataException("A custom object line needs its class name");

        return HostCustomObjects.StateOf(HostCustomObjects.Current.Create(parts[0]));
    }

    /// <summary>
    /// Files a custom object in from what <see cref="Write" /> gave: the object <see cref="Create" /> made reads its
    /// fields (which fires the deserialization reactors). Pointers are found by handle in the object's database.
    /// </summary>
    internal static void Read(string line, HostObject item, bool dxf)
    {
        ThrowIf.Argument.IsNull(line);
        ThrowIf.Argument.IsNull(item);
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var filer = new HostCustomFiler(item.Database);
        foreach (var part in parts.Skip(1))
        {
            var colon = part.IndexOf(':');
            if (colon < 1)
                throw new InvalidDataException($"\"{part}\" is not a filed value");
            filer._values.Add((part[..colon], part[(colon + 1)..]));
        }

        var custom = HostCustomObjects.InstanceOf(item);
        switch (custom)
        {
            case CadDbEntityBase entity when dxf:
                entity.DxfInFieldsInternal(filer);
                break;
            case CadDbEntityBase entity:
                entity.DwgInFieldsInternal(filer);
                break;
            case CadDbObjectBase dbObject when dxf:
                dbObject.DxfInFieldsInternal(filer);
                break;
            default:
                ((CadDbObjectBase)custom).DwgInFieldsInternal(filer);
                break;
        }
    }

    private void Add(string type, string text) => _values.Add((type, text));

    private void Add(string type, double value) => Add(type, value.ToString("R", CultureInfo.InvariantCulture));

    /// <summary>The next value when it has the asked type; a read of another type fails and reads nothing.</summary>
    private bool TryRead(string type, out string text)
    {
        text = null;
        if (_next >= _values.Count || _values[_next].Type != type)
            return false;

        text = _values[_next++].Text;
        return true;
    }

    private bool TryRead<T>(string type, Func<string, (bool, T)> parse, out T value)
    {
        value = default;
        if (_next >= _values.Count || _values[_next].Type != type)
            return false;

        var (parsed, result) = parse(_values[_next].Text);
        if (!parsed)
            return false;

        _next++;
        value = result;
        return true;
    }

    private static (bool, double[]) Numbers(string text)
    {
        var parts = text.Split(',');
        var values = new double[parts.Length];
        for (var i = 0; i < parts.Length; i++)
        {
            if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                return (false, null);
        }

        return (true, values);
    }

    private bool TryReadId(string type, out ObjectId value)
    {
        var read = TryRead(type, t => (ulong.TryParse(t, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var h), h), out var handle);
        value = ObjectId.Null;
        if (!read || handle == 0)
            return read;

        var found = _database?.Objects.FirstOrDefault(o => o.Handle == handle);
        if (found == null)
        {
            _next--;
            return false;
        }

        value = found.Id;
        return true;
    }

    private void WriteId(string type, ObjectId value) =>
        Add(type, value.IsNull ? "0" : HostDatabase.Find(value).Handle.ToString("X", CultureInfo.InvariantCulture));

    public bool TryReadString(out string value)
    {
        var read = TryRead("s", out var text);
        value = read ? Uri.UnescapeDataString(text) : null;
        return read;
    }

    public void WriteString(string str)
    {
        ThrowIf.Argument.IsNull(str);
        Add("s", Uri.EscapeDataString(str));
    }

    public bool TryReadInt32(out int value) =>
        TryRead("i", t => (int.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v), v), out value);

    public void WriteInt32(int value) => Add("i", value.ToString(CultureInfo.InvariantCulture));

    public bool TryReadInt64(out long value) =>
        TryRead("l", t => (long.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v), v), out value);

    public void WriteInt64(long value) => Add("l", value.ToString(CultureInfo.InvariantCulture));

    public bool TryReadBool(out bool value) => TryRead("b", t => (bool.TryParse(t, out var v), v), out value);

    public void WriteBool(bool value) => Add("b", value.ToString());

    public bool TryReadDouble(out double value) =>
        TryRead("d", t => (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out var v), v), out value);

    public void WriteDouble(double value) => Add("d", value);

    public bool TryReadPoint3D(out CadPoint3D value) =>
        TryRead("p", t => Numbers(t) is (true, { Length: 3 } v) ? (true, new CadPoint3D(v[0], v[1], v[2])) : (false, default), out value);

    public void WritePoint3D(CadPoint3D value) => Add("p", Coordinates(value.X, value.Y, value.Z));

    public bool TryReadVector3D(out CadVector3D value) =>
        TryRead("v", t => Numbers(t) is (true, { Length: 3 } v) ? (true, new CadVector3D(v[0], v[1], v[2])) : (false, default), out value);

    public void WriteVector3D(CadVector3D value) => Add("v", Coordinates(value.X, value.Y, value.Z));

    private static string Coordinates(params double[] values) => string.Join(",", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));

    public bool TryReadHardPointerId(out ObjectId value) => TryReadId("hard", out value);

    public void WriteHardPointerId(ObjectId value) => WriteId("hard", value);

    public bool TryReadSoftPointerId(out ObjectId value) => TryReadId("soft", out value);

    public void WriteSoftPointerId(ObjectId value) => WriteId("soft", value);

    public bool TryReadObjectId(out ObjectId value)
    {
        if (_next < _values.Count && _values[_next].Type is "hard" or "soft")
            return TryReadId(_values[_next].Type, out value);

        value = ObjectId.Null;
        return false;
    }

    public void WriteObjectId(ObjectId value) => WriteId("soft", value);
}
