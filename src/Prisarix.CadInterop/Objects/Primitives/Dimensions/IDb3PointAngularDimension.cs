/*
 * Angular dimension defined by a center, two extension-line points and an arc point, with an
 * ExtArcOn switch.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Dimensions
{
    [PublicAPI]
    public interface IDb3PointAngularDimension : IDbDimension
    {
        CadPoint3D ArcPoint { get; set; }

        CadPoint3D XLine1Point { get; set; }

        CadPoint3D XLine2Point { get; set; }

        CadPoint3D CenterPoint { get; set; }

        bool ExtArcOn { get; set; }
    }
}
