/*
 * Holds a spatial filter as a 2D contour plus a normal, an elevation and front and back clip
 * values, all fixed at construction.
 */
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public sealed class SpatialFilterDefinition
    {
        public SpatialFilterDefinition(ConstantList<CadPoint2D> contour,
                                       CadVector3D         normal,
                                       double              elevation,
                                       double              frontClip,
                                       double              backClip)
        {
            // Only the contour is validated, and only as an initialized list. An empty contour is
            // accepted, and so are any numeric values, including NaN.
            Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));
            Contour = contour;
            Normal = normal;
            Elevation = elevation;
            FrontClip = frontClip;
            BackClip = backClip;
        }

        public ConstantList<CadPoint2D> Contour { get; }
        public CadVector3D             Normal { get; }
        public double                  Elevation { get; }
        public double                  FrontClip { get; }
        public double                  BackClip { get; }
    }
}
