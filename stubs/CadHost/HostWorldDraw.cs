// Stand-in for the CAD program's graphics system asking an entity to draw itself: a world draw whose geometry
// records each primitive drawn, one line each, with the sub-entity traits (colour, layer, weight, marker) in force.
using System.Globalization;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.MText;

namespace CadHost;

/// <summary>
/// The traits start from the entity's colour, transparency, layer and line weight, and the
/// geometry's records print them, so each record shows the traits in force when it was drawn.
/// </summary>
internal sealed class HostWorldDraw : IGiWorldDraw, IGiContext
{
    private readonly HostWorldGeometry _geometry;
    private readonly GiSubEntityTraits _subEntityTraits;

    /// <summary>A world draw of an entity: the traits start as the entity's own properties.</summary>
    internal HostWorldDraw(HostObject entity)
    {
        Traits = new HostSubEntityTraits(entity);
        _geometry = new HostWorldGeometry(this);
        _subEntityTraits = new GiSubEntityTraits(Traits);
    }

    /// <summary>What was drawn, in order.</summary>
    internal List<string> Drawn { get; } = new();

    internal HostSubEntityTraits Traits { get; }

    internal void Record(string primitive) => Drawn.Add($"{primitive} [{Traits}]");

    public IGiWorldGeometry Geometry() => _geometry;

    public IGiSubEntityTraits SubEntityTraits() => _subEntityTraits;

    public IGiContext Context() => this;

    public bool IsPlotGeneration() => false;

    /// <summary>Draws a text the entity's MTextCreator laid out: recorded with its measured width and height.</summary>
    public void DrawMText(MTextCookie textCookie)
    {
        ThrowIf.Argument.IsNull(textCookie);
        Record($"mtext {Format(Math.Round(textCookie.ActualWidth(), 3), Math.Round(textCookie.ActualHeight(), 3))}");
    }

    public bool TryDrawBlockTableRecord(ObjectId blockTableRecordId)
    {
        if (!HostDatabase.TryFind(blockTableRecordId, out var record) || record.Kind != typeof(IDbBlockTableRecord))
            return false;

        Record($"block {record.Get<string>("Name")}");
        return true;
    }

    internal static string Format(CadPoint3D point) => Format(point.X, point.Y, point.Z);

    internal static string Format(CadVector3D vector) => Format(vector.X, vector.Y, vector.Z);

    internal static string Format(params double[] values) => string.Join(",", values.Select(v => v.ToString(CultureInfo.InvariantCulture)));
}

/// <summary>The traits the geometry draws with; the gate's traits cookie sets them and puts them back.</summary>
internal sealed class HostSubEntityTraits(HostObject entity) : IEditableGiSubEntityTraits
{
    public Color Color { get; set; } = entity.Get<Color>("Color");

    public Transparency Transparency { get; set; } = entity.Get("Transparency", Transparency.ByLayer());

    public ObjectId LayerId { get; set; } = entity.Database == null
        ? ObjectId.Null
        : HostDatabase.Find(entity.Database.Proxy.GetLayerTableId()).Names.GetValueOrDefault(entity.Get("Layer", "0"));

    public ObjectId LineTypeId { get; set; }

    public FillType FillType { get; set; } = FillType.FillNever;

    public LineWeight LineWeight { get; set; } = entity.Get<LineWeight>("LineWeight");

    public double LineTypeScale { get; set; } = 1;

    public double Thickness { get; set; }

    public ObjectId VisualStyleId { get; set; }

    internal GsMarker? Marker { get; private set; }

    public void SetSelectionMarker(GsMarker gsMarker) => Marker = gsMarker;

    public override string ToString()
    {
        var color = Color.ColorMode is ColorMode.ByLayer or ColorMode.ByBlock ? Color.ColorMode.ToString() : $"{Color.Red},{Color.Green},{Color.Blue}";
        var layer = HostDatabase.TryFind(LayerId, out var record) ? record.Get<string>("Name") : "none";
        var weight = LineWeight.LineWeightMode == LineWeightMode.Own ? LineWeight.Weight.ToString() : LineWeight.LineWeightMode.ToString();
        return $"color {color} layer {layer} weight {weight}" + (Marker is { } marker ? $" marker {marker.Major}" : "");
    }
}

/// <summary>The geometry of a world draw: records each primitive in world coordinates.</summary>
internal sealed unsafe class HostWorldGeometry(HostWorldDraw draw) : IGiWorldGeometry, IGiGeometry, IGiGeometryInternal
{
    private static readonly CadMatrix3D Identity = new(CadPoint3D.Zero, new CadVector3D(1, 0, 0), new CadVector3D(0, 1, 0), new CadVector3D(0, 0, 1));
    private readonly Stack<CadMatrix3D> _transforms = new();

    private static string Points(CadPoint3D* points, int count) =>
        string.Join(" ", Enumerable.Range(0, count).Select(i => HostWorldDraw.Format(points[i])));

    public CadMatrix3D GetModelToWorldTransform() => _transforms.Count == 0 ? Identity : _transforms.Peek();

    /// <summary>
    /// Only the identity is answered here, and this stub throws once a model transform is pushed,
    /// whereas a CAD's geometry returns the inverse of the current model transform.
    /// </summary>
    public CadMatrix3D GetWorldToModelTransform() => _transforms.Count == 0
        ? Identity
        : throw new NotSupportedException("The stand-in CAD does not invert model transforms");

    /// <summary>
    /// This stub takes no normal and throws, whereas a CAD builds a model transform from the
    /// normal.
    /// </summary>
    public void PushModelTransform(CadVector3D normal) => throw new NotSupportedException("The stand-in CAD takes model transforms as matrices");

    /// <summary>
    /// This stub throws on a second push, whereas a CAD's geometry accepts nested pushes and
    /// composes each matrix with the one already in force.
    /// </summary>
    public void PushModelTransform(CadMatrix3D matrix)
    {
        if (_transforms.Count > 0)
            throw new NotSupportedException("The stand-in CAD does not compose model transforms");
        _transforms.Push(matrix);
        draw.Record($"transform origin {HostWorldDraw.Format(matrix.Origin)}");
    }

    public void PopModelTransform()
    {
        if (!_transforms.TryPop(out _))
            throw new InvalidOperationException("No model transform was pushed");
        draw.Record("transform end");
    }

    public void Circle(CadPoint3D center, double radius, CadVector3D normal) =>
        draw.Record($"circle {HostWorldDraw.Format(center)} radius {HostWorldDraw.Format(radius)} normal {HostWorldDraw.Format(normal)}");

    public void Circle(CadPoint3D firstPoint, CadPoint3D secondPoint, CadPoint3D thirdPoint) =>
        draw.Record($"circle {HostWorldDraw.Format(firstPoint)} {HostWorldDraw.Format(secondPoint)} {HostWorldDraw.Format(thirdPoint)}");

    public void CircularArc(CadPoint3D center, double radius, CadVector3D normal, CadVector3D startVector, double sweepAngle, ArcType arcType) =>
        draw.Record($"arc {HostWorldDraw.Format(center)} radius {HostWorldDraw.Format(radius)} start {HostWorldDraw.Format(startVector)} sweep {HostWorldDraw.Format(sweepAngle)} {arcType}");

    public void CircularArc(CadPoint3D firstPoint, CadPoint3D secondPoint, CadPoint3D thirdPoint, ArcType arcType) =>
        draw.Record($"arc {HostWorldDraw.Format(firstPoint)} {HostWorldDraw.Format(secondPoint)} {HostWorldDraw.Format(thirdPoint)} {arcType}");

    public void WorldLine(CadPoint3D first, CadPoint3D second) =>
        draw.Record($"line {HostWorldDraw.Format(first)} {HostWorldDraw.Format(second)}");

    /// <summary>
    /// This stub ignores the normal, direction, width and oblique and only records the text,
    /// whereas a CAD uses them to orient and slant the characters.
    /// </summary>
    public void Text(CadPoint3D position, CadVector3D normal, CadVector3D direction, double height, double width, double oblique, string text) =>
        draw.Record($"text \"{text}\" at {HostWorldDraw.Format(position)} height {HostWorldDraw.Format(height)}");

    public void XLine(CadPoint3D firstPoint, CadPoint3D secondPoint) =>
        draw.Record($"xline {HostWorldDraw.Format(firstPoint)} {HostWorldDraw.Format(secondPoint)}");

    public void Ray(CadPoint3D basePoint, CadPoint3D throughPoint) =>
        draw.Record($"ray {HostWorldDraw.Format(basePoint)} {HostWorldDraw.Format(throughPoint)}");

    public void Shell(CadPoint3D* vertices, int verticesCount, int* indices, int indicesCount) =>
        draw.Record($"shell {Points(vertices, verticesCount)} faces {string.Join(",", Enumerable.Range(0, indicesCount).Select(i => indices[i]))}");

    public void Polyline(CadPoint3D* vertices, int verticesCount, CadVector3D normal) =>
        draw.Record($"polyline {Points(vertices, verticesCount)}");

    public void Polygon(CadPoint3D* vertices, int verticesCount) =>
        draw.Record($"polygon {Points(vertices, verticesCount)}");

    /// <summary>
    /// Clip boundaries are only recorded here and nothing drawn afterwards is clipped, whereas a
    /// CAD clips the geometry that follows until the matching pop.
    /// </summary>
    public void PushPlanarClipBoundary(CadPlane* planes, int planesCount) => draw.Record($"clip {planesCount} planes");

    public void PushPolygonalClipBoundary(CadPoint2D* contourPoints, int pointsCount, double frontClipZ, double backClipZ) =>
        draw.Record($"clip polygon of {pointsCount} points");

    public void PopClipBoundary() => draw.Record("clip end");
}
