// Stand-in for the CAD program's runtime classes and picking: a class descriptor (the gate's CadObjectDescriptor)
// for each kind of object, the entity under a point, found from the stored geometry of the active drawing's entities,
// and the CAD's own LINE command, which draws what is picked.
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.Primitives;

namespace CadHost;

internal static class HostPicking
{
    /// <summary>The pick box of the stand-in CAD, in drawing units: it has no view to measure it in pixels.</summary>
    internal const double Aperture = 1.0;

    private static readonly Dictionary<Type, CadObjectDescriptor> Descriptors = new();
    private static readonly Dictionary<nint, Type> Classes = new();

    /// <summary>The descriptor of a class of objects: an object interface (IDbLine) or a plug-in's type.</summary>
    internal static CadObjectDescriptor Descriptor(Type kind)
    {
        ThrowIf.Argument.IsNull(kind);
        lock (Descriptors)
        {
            if (!Descriptors.TryGetValue(kind, out var descriptor))
            {
                descriptor = new CadObjectDescriptor(Descriptors.Count + 1);
                Descriptors.Add(kind, descriptor);
                Classes.Add(descriptor.Ptr, kind);
            }

            return descriptor;
        }
    }

    /// <summary>Whether an object is of the class a descriptor stands for, or of a class derived from it.</summary>
    internal static bool IsOf(HostObject item, CadObjectDescriptor descriptor)
    {
        lock (Descriptors)
            return Classes.TryGetValue(descriptor.Ptr, out var kind) && kind.IsAssignableFrom(item.Kind);
    }

    /// <summary>The entity of the active drawing's model space nearest to the point, within the pick box.</summary>
    internal static HostObject EntityAt(CadHostApplication host, CadPoint3D point) =>
        host.Documents.Active.HostDatabase.Space(HostDatabase.ModelSpace).Children
            .Select(HostDatabase.Find)
            .Where(entity => !entity.Erased)
            .Select(entity => (Entity: entity, Distance: DistanceTo(entity, point)))
            .Where(p => p.Distance <= Aperture)
            .OrderBy(p => p.Distance)
            .Select(p => p.Entity)
            .FirstOrDefault();

    /// <summary>The CAD's own LINE command: a line from the first point read to the second, in the active drawing's model space.</summary>
    internal static void DrawLine(CadHostApplication host)
    {
        if (!HostConsole.TryParsePoint(host.Console.Ask("From point:"), out var from) ||
            !HostConsole.TryParsePoint(host.Console.Ask("To point:"), out var to))
            return;

        var space = host.Documents.Active.HostDatabase.Space(HostDatabase.ModelSpace);
        var line = HostFactory.Create().CreateLine();
        line.StartPoint = from;
        line.EndPoint = to;
        var entity = (HostObject)(object)line;
        entity.AddTo(space.Database, space.Id);
        space.Children.Add(entity.Id);
    }

    internal static double Distance(CadPoint3D a, CadPoint3D b) =>
        Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y) + (b.Z - a.Z) * (b.Z - a.Z));

    /// <summary>How far a point is from an entity's stored geometry; infinitely far from kinds whose geometry the stand-in does not know.</summary>
    private static double DistanceTo(HostObject entity, CadPoint3D point) => entity.Kind.Name switch
    {
        nameof(IDbLine) => SegmentDistance(point, entity.Get<CadPoint3D>("StartPoint"), entity.Get<CadPoint3D>("EndPoint")),
        nameof(IDbPoint) => Distance(point, entity.Get<CadPoint3D>("Point")),
        nameof(IDbCircle) => Math.Abs(Distance(point, entity.Get<CadPoint3D>("Center")) - entity.Get<double>("Radius")),
        _ => double.PositiveInfinity,
    };

    private static double SegmentDistance(CadPoint3D p, CadPoint3D a, CadPoint3D b)
    {
        double dx = b.X - a.X, dy = b.Y - a.Y, dz = b.Z - a.Z;
        var length = dx * dx + dy * dy + dz * dz;
        var t = length == 0 ? 0 : Math.Clamp(((p.X - a.X) * dx + (p.Y - a.Y) * dy + (p.Z - a.Z) * dz) / length, 0, 1);
        return Distance(p, new CadPoint3D(a.X + t * dx, a.Y + t * dy, a.Z + t * dz));
    }
}
