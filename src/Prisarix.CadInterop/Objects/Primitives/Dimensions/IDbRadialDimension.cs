/*
 * Radius dimension given by a center, a chord point and a leader length, with start and end
 * extension-arc angles.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Dimensions
{
    [PublicAPI]
    public interface IDbRadialDimension : IDbDimension
    {
        double LeaderLength { get; set; }

        CadPoint3D Center { get; set; }

        CadPoint3D ChordPoint { get; set; }

        double ExtArcStartAngle { get; set; }

        double ExtArcEndAngle { get; set; }
    }
}
