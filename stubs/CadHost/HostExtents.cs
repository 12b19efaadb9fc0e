// Stand-in for the CAD program's geometric extents of entities: computed from the geometry an entity holds
// (line ends, circle centre, radius and normal, point position) or asked from a custom entity's plug-in hook;
// kinds without such geometry have none here.
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;

namespace CadHost;

internal static class HostExtents
{
    /// <summary>The entity's extents, from the plug-in of a custom entity, or from its properties or, before they were set, its creation arguments.</summary>
    internal static bool TryOf(HostObject entity, out DbExtents extents)
    {
        extents = null;
        if (HostCustomObjects.InstanceOf(entity) is CadDbEntityBase custom)
            extents = custom.SubGetGeomExtentsInternal();
        else if (typeof(IDbLine).IsAssignableFrom(entity.Kind))
            extents = Of(Point(entity, "StartPoint", "Start"), Point(entity, "EndPoint", "End"));
        else if (typeof(IDbPoint).IsAssignableFrom(entity.Kind))
            extents = Of(Point(entity, "Position", "Point"));
        else if (typeof(IDbCircle).IsAssignableFrom(entity.Kind))
            extents = Circle(Point(entity, "Center", "Center"), entity.Get("Radius", 0.0), entity.Get("Normal", CadVector3D.ZAxis));
        return extents != null;
    }

    private static CadPoint3D Point(HostObject entity, string property, string argument) =>
        entity.Get(property, entity.Get(argument, CadPoint3D.Zero));

    private static DbExtents Of(CadPoint3D first, params CadPoint3D[] others)
    {
        var extents = new DbExtents(first, first);
        foreach (var point in others)
            extents.AddPoint(point);
        return extents;
    }

    /// <summary>A circle of normal n reaches r * sqrt(1 - n_i^2) from its centre along each axis i.</summary>
    private static DbExtents Circle(CadPoint3D center, double radius, CadVector3D normal)
    {
        var length = Math.Sqrt(normal.X * normal.X + normal.Y * normal.Y + normal.Z * normal.Z);
        if (length == 0)
            normal = CadVector3D.ZAxis;
        else
            normal = new CadVector3D(normal.X / length, normal.Y / length, normal.Z / length);

        var reach = new CadVector3D(
            radius * Math.Sqrt(Math.Max(0, 1 - normal.X * normal.X)),
            radius * Math.Sqrt(Math.Max(0, 1 - normal.Y * normal.Y)),
            radius * Math.Sqrt(Math.Max(0, 1 - normal.Z * normal.Z)));
        return Of(new CadPoint3D(center.X - reach.X, center.Y - reach.Y, center.Z - reach.Z),
            new CadPoint3D(center.X + reach.X, center.Y + reach.Y, center.Z + reach.Z));
    }
}
