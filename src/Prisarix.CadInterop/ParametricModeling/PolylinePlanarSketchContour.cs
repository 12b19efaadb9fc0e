/*
 * A sketch contour given as a list of 3D points. The list itself is checked and kept by reference;
 * the points are not validated.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class PolylinePlanarSketchContour : IPlanarSketchContour
{
    public PolylinePlanarSketchContour([NotNull] IReadOnlyList<CadPoint3D> points)
    {
        Guard.ThrowIf.Argument.IsNull(points);
        Points = points;
    }

    [NotNull]
    public IReadOnlyList<CadPoint3D> Points { get; }
}
