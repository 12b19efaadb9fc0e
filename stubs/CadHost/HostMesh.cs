// Stand-in for the CAD program's entity-to-mesh conversion: meshes of faces, polygon meshes, polyface meshes and
// SubD meshes computed from what they hold; solids, surfaces and regions call the plug-in's faceter settings back
// and are then declined, as the CAD's solid modeller is not rebuilt here.
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Logging;

namespace CadHost;

/// <summary>
/// Converts entities to meshes. A mesh's faces are listed as the CAD's shells list them: the number of corners,
/// then the zero-based indexes of the corners' vertices, face after face.
/// </summary>
internal sealed class HostMesh(CadHostApplication host) : IEntityToMeshConverter
{
    public bool TryConvert(ICadDbEntity entity, IFaceterSettings faceterSettings, out Mesh mesh)
    {
        ThrowIf.Argument.IsNull(entity);
        ThrowIf.Argument.IsNull(faceterSettings);
        return TryConvert(Host(entity), Identity, faceterSettings, out mesh);
    }

    public bool TryConvert(IDbFace face, out Mesh mesh)
    {
        ThrowIf.Argument.IsNull(face);
        return TryConvert(Host(face), Identity, null, out mesh);
    }

    public bool TryConvert(IDbPolygonMesh polygonMesh, out Mesh mesh)
    {
        ThrowIf.Argument.IsNull(polygonMesh);
        return TryConvert(Host(polygonMesh), Identity, null, out mesh);
    }

    public bool TryConvert(IDbPolyFaceMesh polyFaceMesh, out Mesh mesh)
    {
        ThrowIf.Argument.IsNull(polyFaceMesh);
        return TryConvert(Host(polyFaceMesh), Identity, null, out mesh);
    }

    public bool TryConvert(IDb3DSolid solid, IFaceterSettings faceterSettings, out Mesh mesh) => TryConvert((ICadDbEntity)solid, faceterSettings, out mesh);

    public bool TryConvert(IDbSurface surface, IFaceterSettings faceterSettings, out Mesh mesh) => TryConvert((ICadDbEntity)surface, faceterSettings, out mesh);

    public bool TryConvert(IDbRegion region, IFaceterSettings faceterSettings, out Mesh mesh) => TryConvert((ICadDbEntity)region, faceterSettings, out mesh);

    public bool TryConvert(IDbSubDMesh subDMesh, out Mesh mesh)
    {
        ThrowIf.Argument.IsNull(subDMesh);
        return TryConvert(Host(subDMesh), Identity, null, out mesh);
    }

    /// <summary>The meshes of the entities of the reference's block, placed by the reference's transform.</summary>
    public IReadOnlyList<Mesh> Convert(IDbBlockReference blockReference, IFaceterSettings faceterSettings)
    {
        ThrowIf.Argument.IsNull(blockReference);
        ThrowIf.Argument.IsNull(faceterSettings);
        var meshes = new List<Mesh>();
        AddBlock(Host(blockReference), Identity, faceterSettings, meshes);
        return meshes;
    }

    private static readonly CadMatrix3D Identity = new(CadPoint3D.Zero, CadVector3D.XAxis, CadVector3D.YAxis, CadVector3D.ZAxis);

    private static HostObject Host(ICadDbEntity entity) => entity as HostObject ?? throw new ArgumentException($"{entity} is not an object of the stand-in CAD");

    private void AddBlock(HostObject reference, CadMatrix3D outer, IFaceterSettings faceterSettings, List<Mesh> meshes)
    {
        // The factory keeps the creation arguments (blockTableRecordId, transformation); the setters keep the properties.
        var block = HostDatabase.Find(reference.Get("BlockTableRecord", reference.Get<ObjectId>("BlockTableRecordId")));
        var transform = Compose(outer, reference.Get("BlockTransform", reference.Get("Transformation", Identity)));
        foreach (var id in block.Children)
        {
            var entity = HostDatabase.Find(id);
            if (entity.Erased)
                continue;
            if (entity.Kind == typeof(IDbBlockReference))
                AddBlock(entity, transform, faceterSettings, meshes);
            else if (TryConvert(entity, transform, faceterSettings, out var mesh))
                meshes.Add(mesh);
        }
    }

    private bool TryConvert(HostObject entity, CadMatrix3D transform, IFaceterSettings faceterSettings, out Mesh mesh)
    {
        mesh = null;
        List<CadPoint3D> vertices;
        List<int> faces;
        if (entity.Kind == typeof(IDbFace))
            (vertices, faces) = Face(entity);
        else if (entity.Kind == typeof(IDbPolygonMesh))
            (vertices, faces) = PolygonMesh(entity);
        else if (entity.Kind == typeof(IDbPolyFaceMesh))
            (vertices, faces) = PolyFaceMesh(entity);
        else if (entity.Kind == typeof(IDbSubDMesh))
            (vertices, faces) = (entity.Get<IReadOnlyList<CadPoint3D>>("Vertices")?.ToList(), entity.Get<IReadOnlyList<int>>("Indices")?.ToList());
        else if (entity.Kind == typeof(IDb3DSolid) || entity.Kind == typeof(IDbSurface) || entity.Kind == typeof(IDbRegion))
            return Facet(entity, faceterSettings);
        else
            return false;

        if (vertices == null || faces == null || vertices.Count == 0)
            return false;

        var item = entity.As<ICadDbEntity>();
        mesh = new Mesh(vertices.Select(v => Apply(transform, v)).ToList(), faces, item.Color(), item.Transparency());
        return true;
    }

    /// <summary>A solid, surface or region: the CAD faceting it asks the plug-in's settings, each call in a fresh environment.</summary>
    private bool Facet(HostObject entity, IFaceterSettings faceterSettings)
    {
        if (faceterSettings == null)
            return false;

        var settings = new FaceterSettingsInternal(faceterSettings, host.EnvironmentProvider);
        var surfaceDeviation = settings.GetFaceterDevSurface();
        var normalDeviation = settings.GetFaceterDevNormal();
        host.Logger.Log(LogEventLevel.Warning, $"The stand-in CAD has no solid modeller: {entity} is not faceted (surface deviation {surfaceDeviation}, normal deviation {normalDeviation})");
        return false;
    }

    /// <summary>A face: a triangle when its last two corners meet, a quadrilateral otherwise.</summary>
    private static (List<CadPoint3D>, List<int>) Face(HostObject face)
    {
        var corners = Enumerable.Range(0, 4).Select(i => face.Get<CadPoint3D>(HostFaces.Corner(i))).ToList();
        if (corners[3] == corners[2])
            corners.RemoveAt(3);
        return (corners, [corners.Count, .. Enumerable.Range(0, corners.Count)]);
    }

    /// <summary>A polygon mesh: MSize rows of NSize vertices, a quadrilateral between each two rows and columns.</summary>
    private static (List<CadPoint3D>, List<int>) PolygonMesh(HostObject mesh)
    {
        var vertices = Children(mesh, typeof(IDbPolygonMeshVertex)).Select(v => v.Get<CadPoint3D>("Position")).ToList();
        int rows = mesh.Get<short>("MSize"), columns = mesh.Get<short>("NSize");
        if (rows < 2 || columns < 2 || vertices.Count != rows * columns)
            return (null, null);

        var faces = new List<int>();
        var lastRow = mesh.Get<bool>("IsMClosed") ? rows : rows - 1;
        var lastColumn = mesh.Get<bool>("IsNClosed") ? columns : columns - 1;
        for (var m = 0; m < lastRow; m++)
        {
            for (var n = 0; n < lastColumn; n++)
            {
                int next = (m + 1) % rows, right = (n + 1) % columns;
                faces.AddRange([4, m * columns + n, m * columns + right, next * columns + right, next * columns + n]);
            }
        }

        return (vertices, faces);
    }

    /// <summary>A polyface mesh: its vertices, and its face records' corners (one-based vertex numbers, negative for a hidden edge, 0 unused).</summary>
    private static (List<CadPoint3D>, List<int>) PolyFaceMesh(HostObject mesh)
    {
        var vertices = Children(mesh, typeof(IDbPolyFaceMeshVertex)).Select(v => v.Get<CadPoint3D>("Position")).ToList();
        var faces = new List<int>();
        foreach (var record in Children(mesh, typeof(IDbFaceRecord)))
        {
            var corners = Enumerable.Range(0, 4).Select(i => Math.Abs((int)HostFaces.Vertex(record, i))).Where(v => v != 0).ToList();
            if (corners.Count < 3 || corners.Any(v => v > vertices.Count))
                return (null, null);
            faces.Add(corners.Count);
            faces.AddRange(corners.Select(v => v - 1));
        }

        return (vertices, faces);
    }

    private static IEnumerable<HostObject> Children(HostObject owner, Type kind) =>
        owner.Children.Select(HostDatabase.Find).Where(child => child.Kind == kind && !child.Erased);

    private static CadPoint3D Apply(CadMatrix3D m, CadPoint3D p) => new(
        m.Origin.X + p.X * m.XAxis.X + p.Y * m.YAxis.X + p.Z * m.ZAxis.X,
        m.Origin.Y + p.X * m.XAxis.Y + p.Y * m.YAxis.Y + p.Z * m.ZAxis.Y,
        m.Origin.Z + p.X * m.XAxis.Z + p.Y * m.YAxis.Z + p.Z * m.ZAxis.Z);

    private static CadVector3D Apply(CadMatrix3D m, CadVector3D v) => new(
        v.X * m.XAxis.X + v.Y * m.YAxis.X + v.Z * m.ZAxis.X,
        v.X * m.XAxis.Y + v.Y * m.YAxis.Y + v.Z * m.ZAxis.Y,
        v.X * m.XAxis.Z + v.Y * m.YAxis.Z + v.Z * m.ZAxis.Z);

    /// <summary>The transform that applies <paramref name="inner" />, then <paramref name="outer" />.</summary>
    private static CadMatrix3D Compose(CadMatrix3D outer, CadMatrix3D inner) =>
        new(Apply(outer, inner.Origin), Apply(outer, inner.XAxis), Apply(outer, inner.YAxis), Apply(outer, inner.ZAxis));
}

/// <summary>What a face and a polyface mesh's face record do: corners by index.</summary>
internal static class HostFaces
{
    private static readonly string[] RecordCorners = ["FirstVertex", "SecondVertex", "ThirdVertex"];

    internal static string Corner(int index) => $"Vertex{index}";

    /// <summary>The vertex number of a face record's corner: set by index, or given at creation; 0 for an unused corner.</summary>
    internal static short Vertex(HostObject record, int index) =>
        record.Get(Corner(index), index < RecordCorners.Length ? record.Get<short>(RecordCorners[index]) : (short)0);

    internal static readonly Dictionary<string, HostMember> Face = new()
    {
        ["GetVertexAt"] = (self, _, args) => self.Get<CadPoint3D>(Corner(CornerIndex(args))),
        ["SetVertexAt"] = (self, _, args) => Set(self, args),
    };

    internal static readonly Dictionary<string, HostMember> FaceRecord = new()
    {
        ["GetVertexAt"] = (self, _, args) => Vertex(self, CornerIndex(args)),
        ["SetVertexAt"] = (self, _, args) => Set(self, args),
    };

    private static int CornerIndex(object[] args)
    {
        var index = (ushort)args[0];
        return index < 4 ? index : throw new ArgumentOutOfRangeException(nameof(args), index, "A face has four corners");
    }

    private static object Set(HostObject self, object[] args)
    {
        self.ThrowIfNotWritable();
        self.Values[Corner(CornerIndex(args))] = args[1];
        return null;
    }
}
