/*
 * Ordinate dimension with an origin, a defining point and a leader end point. Axis choice is read
 * through two flags and set through UseXAxis or UseYAxis. An internal interface joins it with
 * ICadDbObjectInternal.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Dimensions
{
    [PublicAPI]
    public interface IDbOrdinateDimension : IDbDimension
    {
        bool IsUsingXAxis { get; }

        bool IsUsingYAxis { get; }

        CadPoint3D Origin { get; set; }

        CadPoint3D DefiningPoint { get; set; }

        CadPoint3D LeaderEndPoint { get; set; }

        void UseXAxis();

        void UseYAxis();
    }

    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbOrdinateDimensionInternal : IDbOrdinateDimension, ICadDbObjectInternal
    {
    }
}
