/*
 * Angular dimension given by two lines, each with start and end points, plus an arc point. It does
 * not extend IDbDimension.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Dimensions
{
    [PublicAPI]
    public interface IDb2LineAngularDimension
    {
        CadPoint3D ArcPoint { get; set; }

        CadPoint3D XLine1Start { get; set; }

        CadPoint3D XLine1End { get; set; }

        CadPoint3D XLine2Start { get; set; }

        CadPoint3D XLine2End { get; set; }

        bool ExtArcOn { get; set; }
    }
}
