/*
 * Rotated linear dimension: the aligned-dimension members plus a Rotation value, and an internal
 * interface that adds ICadDbObjectInternal.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Dimensions
{
    [PublicAPI]
    public interface IDbRotatedDimension : IDbDimension
    {
        CadPoint3D XLine1Point { get; set; }

        CadPoint3D XLine2Point { get; set; }

        CadPoint3D DimLinePoint { get; set; }

        double Oblique { get; set; }

        double Rotation { get; set; }

        bool JogSymbolOn { get; set; }

        CadPoint3D JogSymbolPosition { get; set; }
    }

    /// <summary>
    /// With WithMembers, UsedImplicitly stops analyzers from reporting this interface and its
    /// members as unused.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbRotatedDimensionInternal : IDbRotatedDimension, ICadDbObjectInternal
    {
    }
}
