/*
 * An immutable planar sketch that holds its Guid, name, a normal vector, two axis vectors and the
 * contours drawn in it, each one an IPlanarSketchContour such as a polyline contour.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class PlanarSketch
{
    public PlanarSketch(System.Guid objectId, [NotNull] string name, CadVector3D normal, CadVector3D axis1, CadVector3D axis2, [NotNull] [ItemNotNull] IReadOnlyList<IPlanarSketchContour> contours)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(contours);
        ObjectId = objectId;
        Name = name;
        // The vectors are stored as passed: nothing checks their length or that they are
        // perpendicular.
        Normal = normal;
        Axis1 = axis1;
        Axis2 = axis2;
        // The contour list is kept by reference.
        Contours = contours;
    }

    public System.Guid ObjectId { get; }
    [NotNull]
    public string Name { get; }
    public CadVector3D Normal { get; }
    public CadVector3D Axis1 { get; }
    public CadVector3D Axis2 { get; }
    [NotNull]
    [ItemNotNull]
    public IReadOnlyList<IPlanarSketchContour> Contours { get; }
}
