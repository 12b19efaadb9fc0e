/*
 * Describes a circular sketch contour by its 3D center point and radius. The constructor stores
 * both values exactly as given, and the object cannot change after construction.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.ParametricModeling
{
    [PublicAPI]
    public sealed class CirclePlanarSketchContour : IPlanarSketchContour
    {
        public CirclePlanarSketchContour(CadPoint3D center, double radius)
        {
            Center = center;
            Radius = radius;
        }

        public CadPoint3D Center { get; }
        public double Radius { get; }
    }
}
