/*
 * Arc-length dimension with center, arc and two extension-line points. IsPartial pairs with start
 * and end arc parameters, and HasLeader pairs with two leader points.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Dimensions
{
    [PublicAPI]
    public interface IDbArcDimension : IDbDimension
    {
        CadPoint3D ArcPoint { get; set; }

        CadPoint3D XLine1Point { get; set; }

        CadPoint3D XLine2Point { get; set; }

        CadPoint3D CenterPoint { get; set; }

        bool IsPartial { get; set; }

        double ArcStartParam { get; set; }

        double ArcEndParam { get; set; }

        bool HasLeader { get; set; }

        CadPoint3D Leader1Point { get; set; }

        CadPoint3D Leader2Point { get; set; }

        int ArcSymbolType { get; set; }
    }
}
