/*
 * Diameter dimension given by two chord points and a leader length, with start and end angles for
 * an extension arc.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Dimensions
{
    [PublicAPI]
    public interface IDbDiametricDimension : IDbDimension
    {
        double LeaderLength { get; set; }

        CadPoint3D ChordPoint { get; set; }

        CadPoint3D FarChordPoint { get; set; }

        double ExtArcStartAngle { get; set; }

        double ExtArcEndAngle { get; set; }
    }
}
