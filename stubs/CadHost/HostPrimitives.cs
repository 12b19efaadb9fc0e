// Stand-in for the CAD program's primitives beyond keeping their properties: creation arguments under the
// names their getters read, the vertices of a polyline, multiline text laid out from its contents and height
// (measured size, bounding points, the MText measurer that custom graphics use), the vertices of a mesh face.
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.MText;

namespace CadHost;

internal static class HostPrimitives
{
    /// <summary>The average advance of one character, in text heights (before the text style's width factor).</summary>
    private const double CharacterWidth = 0.7;

    /// <summary>The distance of two base lines, in text heights, at line spacing factor 1.</summary>
    private const double LineSpacing = 5d / 3;

    /// <summary>The getter's name of a creation argument where it is not the argument's name.</summary>
    private static readonly Dictionary<string, string> Renamed = new()
    {
        ["Start"] = "StartPoint",
        ["End"] = "EndPoint",
        ["BlockTableRecordId"] = "BlockTableRecord",
        ["Transformation"] = "BlockTransform",
        ["Type"] = "PolyType",
    };

    internal static string PropertyName(string parameter)
    {
        var name = char.ToUpperInvariant(parameter[0]) + parameter[1..];
        return Renamed.GetValueOrDefault(name, name);
    }

    /// <summary>What a created object derives from its creation arguments.</summary>
    internal static void Created(HostObject created)
    {
        if (created.Values.TryGetValue("BlockTransform", out var transform))
            created.Values["Position"] = ((CadMatrix3D)transform).Origin;
    }

    /// <summary>A multiline text from its data, or null when the data's text style is not a text style of an open database.</summary>
    internal static IDbMTextInternal TryCreateMText(MTextData data)
    {
        ThrowIf.Argument.IsNull(data);
        if (!HostDatabase.TryFind(data.TextStyleId, out var style) || style.Erased || style.Kind != typeof(IDbTextStyleTableRecord))
            return null;

        var text = HostObject.Create(typeof(IDbMTextInternal));
        text.Values["Layer"] = "0";
        text.Values["Contents"] = data.Text;
        text.Values["TextStyle"] = data.TextStyleId;
        text.Values["TextHeight"] = data.TextHeight;
        text.Values["Location"] = data.Location;
        text.Values["Normal"] = data.Normal;
        text.Values["Direction"] = data.Direction;
        text.Values["Attachment"] = data.AttachmentPoint;
        text.Values["Width"] = data.Width ?? 0d;
        text.Values["BackgroundFillOn"] = data.BackgroundFill;
        text.Values["BackgroundScaleFactor"] = data.BackgroundScaleFactor ?? 1d;
        return text.As<IDbMTextInternal>();
    }

    /// <summary>What a multiline text measures.</summary>
    internal static readonly Dictionary<string, HostMember> MText = new()
    {
        ["get_ActualWidth"] = (self, _, _) => Width(self),
        ["get_ActualHeight"] = (self, _, _) => Height(self),
        ["get_BoundingPoints"] = (self, _, _) => BoundingPoints(self),
    };

    /// <summary>What a lightweight polyline does: its vertices (points and bulges) in order, open or closed.</summary>
    internal static readonly Dictionary<string, HostMember> Polyline = new()
    {
        ["AddVertexAt"] = (self, _, args) => SetVertices(self, (int)(uint)args[0], 0, (CadPoint2D)args[1], (double)args[2]),
        ["RemoveVertexAt"] = (self, _, args) => SetVertices(self, (int)(uint)args[0], 1),
        ["SetPointAt"] = (self, _, args) => SetVertices(self, (int)(uint)args[0], 1, (CadPoint2D)args[1], Bulges(self)[(uint)args[0]]),
        ["SetBulgeAt"] = (self, _, args) => SetVertices(self, (int)(uint)args[0], 1, Points(self)[(uint)args[0]], (double)args[1]),
        ["SetClosed"] = (self, _, args) =>
        {
            self.ThrowIfNotWritable();
            return self.Values["IsClosed"] = (bool)args[0];
        },
        ["get_NumVerts"] = (self, _, _) => (uint)Points(self).Length,
        ["get_HasBulges"] = (self, _, _) => Bulges(self).Any(b => b != 0),
        ["GetBulgeAt"] = (self, _, args) => Bulges(self)[(uint)args[0]],
        ["GetPointAt"] = (self, method, args) =>
        {
            var point = Points(self)[(uint)args[0]];
            args[1] = method.GetParameters()[1].ParameterType.GetElementType() == typeof(CadPoint2D)
                ? point
                : new CadPoint3D(point.X, point.Y, self.Get<double>("Elevation"));
            return null;
        },
    };

    private static CadPoint2D[] Points(HostObject polyline) => polyline.Get("Points", Array.Empty<CadPoint2D>());

    private static double[] Bulges(HostObject polyline) => polyline.Get("Bulges", Array.Empty<double>());

    /// <summary>Replaces <paramref name="removed" /> vertices at <paramref name="index" /> by the given one, if any.</summary>
    private static object SetVertices(HostObject polyline, int index, int removed, CadPoint2D? point = null, double bulge = 0)
    {
        polyline.ThrowIfNotWritable();
        var points = Points(polyline).ToList();
        var bulges = Bulges(polyline).ToList();
        if (index > points.Count || index + removed > points.Count)
            throw new ArgumentOutOfRangeException(nameof(index), index, "No such vertex");

        points.RemoveRange(index, removed);
        bulges.RemoveRange(index, removed);
        if (point is { } added)
        {
            points.Insert(index, added);
            bulges.Insert(index, bulge);
        }

        polyline.Values["Points"] = points.ToArray();
        polyline.Values["Bulges"] = bulges.ToArray();
        return null;
    }

    private static string[] Lines(HostObject text) => text.Get("Contents", string.Empty).Split(["\\P", "\n"], StringSplitOptions.None);

    private static double Width(HostObject text)
    {
        var style = HostDatabase.TryFind(text.Get<ObjectId>("TextStyle"), out var record) ? record.Get("XScale", 1d) : 1d;
        return Lines(text).Max(l => l.Length) * text.Get<double>("TextHeight") * CharacterWidth * style;
    }

    private static double Height(HostObject text)
    {
        var height = text.Get<double>("TextHeight");
        var factor = text.Get("LineSpacingFactor", 1d);
        return height + (Lines(text).Length - 1) * height * LineSpacing * factor;
    }

    /// <summary>The corners of the text's box: top left, top right, bottom left, bottom right.</summary>
    private static CadPoint3D[] BoundingPoints(HostObject text)
    {
        var x = Unit(text.Get("Direction", CadVector3D.XAxis));
        var normal = Unit(text.Get("Normal", CadVector3D.ZAxis));
        var y = new CadVector3D(normal.Y * x.Z - normal.Z * x.Y, normal.Z * x.X - normal.X * x.Z, normal.X * x.Y - normal.Y * x.X);
        var attachment = (int)text.Get("Attachment", AttachmentPoint.TopLeft);
        var column = attachment <= 8 ? attachment % 3 : 0;
        var row = attachment <= 8 ? attachment / 3 : 2;
        double width = Width(text), height = Height(text);
        var location = text.Get("Location", CadPoint3D.Zero);
        CadPoint3D At(double across, double up) => new(
            location.X + across * x.X + up * y.X, location.Y + across * x.Y + up * y.Y, location.Z + across * x.Z + up * y.Z);
        double left = -column / 2d * width, bottom = -(2 - row) / 2d * height;
        return [At(left, bottom + height), At(left + width, bottom + height), At(left, bottom), At(left + width, bottom)];
    }

    private static CadVector3D Unit(CadVector3D v)
    {
        var length = Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
        return length == 0 ? v : new CadVector3D(v.X / length, v.Y / length, v.Z / length);
    }
}

/// <summary>The CAD's MText measurer that a custom entity's graphics get (through the gate's MTextCreator): a text laid out, not in a database.</summary>
internal sealed class HostMTextCreator : IMTextCreator
{
    public MTextCookie TryCreate(MTextData textData) =>
        HostPrimitives.TryCreateMText(textData) is { } text ? new MTextCookie(new Measure(text)) : null;

    private sealed class Measure(IDbMText text) : IMTextInternal
    {
        private bool _disposed;

        private IDbMText Text => _disposed ? throw new ObjectDisposedException(nameof(IMTextInternal)) : text;

        public double ActualWidth() => Text.ActualWidth;

        public double ActualHeight() => Text.ActualHeight;

        public IReadOnlyList<CadPoint3D> GetBoundingPoints() => Text.BoundingPoints;

        public void Dispose() => _disposed = true;
    }
}
