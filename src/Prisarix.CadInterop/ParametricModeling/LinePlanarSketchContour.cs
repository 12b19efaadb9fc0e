/*
 * Describes a straight sketch contour between two 3D points. Both points are stored as given and
 * cannot change afterwards. ToString lists each point under its property name, as in "StartPoint:
 * …, EndPoint: …", with each point formatted by CadPoint3D's own ToString.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class LinePlanarSketchContour : IPlanarSketchContour
{
    public LinePlanarSketchContour(CadPoint3D startPoint, CadPoint3D endPoint)
    {
        StartPoint = startPoint;
        EndPoint = endPoint;
    }

    public CadPoint3D StartPoint { get; }
    public CadPoint3D EndPoint { get; }

    public override string ToString()
    {
        return $"{nameof(StartPoint)}: {StartPoint}, {nameof(EndPoint)}: {EndPoint}";
    }
}
