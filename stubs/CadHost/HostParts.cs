// Stand-in for the CAD program's parametric modeller (3D parts), which is not rebuilt: a part here is a name and
// its variables, held by a plain solid in a block; its bytes are that data as JSON. Changes need the command scope.
using System.Globalization;
using System.Text.Json;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.ParametricModeling;

namespace CadHost;

internal sealed class HostParts(CadHostApplication host) : IMc3DPartsManipulator
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);
    private readonly Dictionary<Guid, HostPart> _parts = new();

    /// <summary>Whether a command scope of the modeller is open.</summary>
    internal bool ScopeOpen { get; private set; }

    public void BeginCommandScope()
    {
        if (ScopeOpen)
            throw new InvalidOperationException("The 3D parts command scope is already open");
        ScopeOpen = true;
    }

    public void EndCommandScope()
    {
        if (!ScopeOpen)
            throw new InvalidOperationException("No 3D parts command scope is open");
        ScopeOpen = false;
    }

    public bool Save3DPartToBytes(ObjectId entityId, out byte[] data, out Color color, out Transparency transparency, out ParametricModelingImportResult importResult)
    {
        ThrowIfNoScope();
        (data, color, transparency, importResult) = (null, default, default, null);
        if (_parts.Values.FirstOrDefault(p => p.EntityId.Equals(entityId)) is not { } part || !HostDatabase.TryFind(entityId, out var entity) || entity.Erased)
            return false;

        data = JsonSerializer.SerializeToUtf8Bytes(part.Data, Json);
        color = entity.Get<Color>("Color");
        transparency = entity.Get<Transparency>("Transparency");
        importResult = Result(part);
        return true;
    }

    /// <summary>Restores the part into a new anonymous block of the active drawing.</summary>
    public bool Restore3DPartFromBytes(byte[] data, out ObjectId blockTableRecordId, out ParametricModelingImportResult importResult)
    {
        ThrowIf.Argument.IsNull(data);
        ThrowIfNoScope();
        (blockTableRecordId, importResult) = (ObjectId.Null, null);
        if (!TryRead(data, out var part))
            return false;

        var database = host.Documents.Active?.HostDatabase ?? throw new InvalidOperationException("No drawing is active");
        var blockTable = HostDatabase.Find(database.Proxy.GetDbBlockTableId());
        var block = HostObject.Create(typeof(IDbBlockTableRecord));
        var number = 1;
        while (blockTable.Names.ContainsKey($"*U{number}"))
            number++;
        block.Values["Name"] = $"*U{number}";
        blockTableRecordId = blockTable.As<IDbBlockTableInternal>().Add(block.As<IDbBlockTableRecord>());
        importResult = Put(part, block);
        return true;
    }

    /// <summary>Restores the part into a block, in place of the part that block held.</summary>
    public bool Restore3DPartFromBytes(byte[] data, ObjectId blockTableRecordId, out ParametricModelingImportResult importResult)
    {
        ThrowIf.Argument.IsNull(data);
        ThrowIfNoScope();
        importResult = null;
        if (!TryRead(data, out var part) || !HostDatabase.TryFind(blockTableRecordId, out var block) || block.Kind != typeof(IDbBlockTableRecord) || block.Erased)
            return false;

        while (PartIn(blockTableRecordId) is { } old)
        {
            HostDatabase.Find(old.EntityId).Erased = true;
            _parts.Remove(old.Id);
        }

        importResult = Put(part, block);
        return true;
    }

    public bool TryGetVariable(ObjectId blockTableRecordId, Guid variableId, out Variable variable)
    {
        variable = PartIn(blockTableRecordId)?.Data.Variables.FirstOrDefault(v => v.Id == variableId)?.ToVariable();
        return variable != null;
    }

    /// <summary>Sets a variable's expression; the plain modeller computes numbers only, so other expressions are refused.</summary>
    public bool TrySetVariableExpression(ObjectId blockTableRecordId, Guid variableId, string expression)
    {
        ThrowIf.Argument.IsNull(expression);
        ThrowIfNoScope();
        var variables = PartIn(blockTableRecordId)?.Data.Variables;
        var index = variables?.FindIndex(v => v.Id == variableId) ?? -1;
        if (index < 0 || !double.TryParse(expression, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
            return false;

        variables[index] = variables[index] with { Expression = expression, Value = value };
        return true;
    }

    public Guid GetFirstMcPartIdInBlockTableRecord(ObjectId blockTableRecordId) => PartIn(blockTableRecordId)?.Id ?? Guid.Empty;

    public ObjectId ConvertId(Guid partId) => _parts.TryGetValue(partId, out var part) ? part.EntityId : ObjectId.Null;

    public bool TryGetPlanarSketch(Guid sketchId, out PlanarSketch planarSketch) => throw NotRebuilt();

    public void RebuildContent(Guid partId) => throw NotRebuilt();

    public bool TryConvertToMeshes(Guid partId, out IReadOnlyList<Mesh> meshes) => throw NotRebuilt();

    public DbExtents GetGeomExtents(Guid partId) => throw NotRebuilt();

    public CadPoint3D[] GetGripPoints(Guid partId) => throw NotRebuilt();

    public CadPoint3D[] GetOsnapPoints(Guid partId, OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform) =>
        throw NotRebuilt();

    public bool TryGetSurfaceArea(Guid partId, out double area) => throw NotRebuilt();

    public void WorldDraw(IGiWorldDraw giWorldDraw, Guid partId) => throw NotRebuilt();

    private static NotSupportedException NotRebuilt() => new("The parametric modeller of the CAD is not rebuilt in the stand-in CAD");

    private void ThrowIfNoScope()
    {
        if (!ScopeOpen)
            throw new InvalidOperationException("3D parts are changed inside a command scope only");
    }

    private HostPart PartIn(ObjectId blockTableRecordId) => _parts.Values.FirstOrDefault(p =>
        p.BlockId.Equals(blockTableRecordId) && HostDatabase.TryFind(p.EntityId, out var entity) && !entity.Erased);

    /// <summary>Puts the part's body, a plain solid, into the block.</summary>
    private ParametricModelingImportResult Put(HostPartData data, HostObject block)
    {
        var body = HostObject.Create(typeof(IDb3DSolid));
        body.Values["Layer"] = "0";
        block.As<IDbBlockTableRecordInternal>().AppendDbEntity(body.As<ICadDbEntity>());
        var part = new HostPart(Guid.NewGuid(), data, body.Id, block.Id);
        _parts.Add(part.Id, part);
        return Result(part);
    }

    private static ParametricModelingImportResult Result(HostPart part) =>
        new(part.Data.Name, part.Id, part.Data.Variables.Select(v => v.ToVariable()).ToList(), Array.Empty<PlanarSketch>());

    private static bool TryRead(byte[] data, out HostPartData part)
    {
        try
        {
            part = JsonSerializer.Deserialize<HostPartData>(data, Json);
        }
        catch (JsonException)
        {
            part = null;
        }

        return part is { Name: not null, Variables: not null } &&
               part.Variables.All(v => v is { Name: not null, Description: not null, Expression: not null }) &&
               part.Variables.Select(v => v.Id).Distinct().Count() == part.Variables.Count;
    }

    private sealed record HostPart(Guid Id, HostPartData Data, ObjectId EntityId, ObjectId BlockId);
}

/// <summary>What the bytes of a part hold.</summary>
internal sealed record HostPartData(string Name, List<HostVariableData> Variables);

internal sealed record HostVariableData(Guid Id, string Name, string Description, string Expression, double Value)
{
    internal Variable ToVariable() => new(Id, Name, Description, Expression, Value);
}
