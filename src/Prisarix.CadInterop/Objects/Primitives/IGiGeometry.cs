/*
 * Declares the geometry calls that drawing code makes: reading model-to-world and world-to-model
 * transforms, pushing and popping model transforms, and emitting circles, arcs, world lines, text,
 * construction lines and rays. The internal unsafe interface covers shells, polylines, polygons
 * and clip boundaries through raw point buffers with explicit counts. IGiSubEntityTraits hands out
 * a traits cookie.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IGiGeometry
{
    CadMatrix3D GetModelToWorldTransform();

    CadMatrix3D GetWorldToModelTransform();

    void PushModelTransform(CadVector3D normal);

    void PushModelTransform(CadMatrix3D matrix);

    void PopModelTransform();

    /// <summary>
    /// Circle and CircularArc each have a centre-based overload and a three-point overload.
    /// </summary>
    void Circle(CadPoint3D center, double radius, CadVector3D normal);

    void Circle(CadPoint3D firstPoint, CadPoint3D secondPoint, CadPoint3D thirdPoint);

    void CircularArc(CadPoint3D center, double radius, CadVector3D normal, CadVector3D startVector, double sweepAngle, ArcType arcType);

    void CircularArc(CadPoint3D firstPoint, CadPoint3D secondPoint, CadPoint3D thirdPoint, ArcType arcType);

    void WorldLine(CadPoint3D first, CadPoint3D second);

    void Text(CadPoint3D position, CadVector3D normal, CadVector3D direction, double height, double width, double oblique, [NotNull] string text);

    void XLine(CadPoint3D firstPoint, CadPoint3D secondPoint);

    void Ray(CadPoint3D basePoint, CadPoint3D throughPoint);
}

/// <summary>
/// These methods take raw pointers with separate counts. Each buffer must stay fixed or on the
/// stack for the whole call, and each count must not exceed the length of its buffer.
/// </summary>
internal unsafe interface IGiGeometryInternal
{
    void Shell(CadPoint3D* vertices, int verticesCount, int* indices, int indicesCount);

    void Polyline(CadPoint3D* vertices, int verticesCount, CadVector3D normal);

    void Polygon(CadPoint3D* vertices, int verticesCount);

    void PushPlanarClipBoundary(CadPlane* planes, int planesCount);

    void PushPolygonalClipBoundary(CadPoint2D* contourPoints, int pointsCount, double frontClipZ, double backClipZ);

    void PopClipBoundary();
}

[PublicAPI]
public interface IGiSubEntityTraits
{
    /// <summary>
    /// MustUseReturnValue makes analysis flag any call that drops the returned cookie.
    /// </summary>
    [MustUseReturnValue]
    GiSubEntityTraitsCookie NewTraits();
}
