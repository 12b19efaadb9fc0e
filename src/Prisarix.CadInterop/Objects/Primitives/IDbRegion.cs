/*
 * Declares a planar region that reports its perimeter, area, normal, plane and change count, and
 * combines with another region through a boolean operation.
 */
using System.Numerics;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbRegion : ICadDbEntity
{
    double Perimeter { get; }

    double Area { get; }

    bool IsNull { get; }

    CadVector3D Normal { get; }

    /// <summary>
    /// The origin and the x and y axes define the plane frame in which the centroid, principal axes
    /// and extents are returned as 2D values. The arrays come back non-null.
    /// </summary>
    void GetAreaProp(CadPoint3D origin, CadVector3D xAxis, CadVector3D yAxis,
        out double perimeter, out double area, out CadPoint2D centroid,
        [NotNull] out double[] momInertia, out double prodInertia, out double prinMoments,
        [NotNull] out CadVector2D[] prinAxes, [NotNull] out double[] radiiGyration,
        out CadPoint2D extentsLow, out CadPoint2D extentsHigh);

    CadPlane GetPlane();

    void BooleanOperation(BoolOperationType operation, [NotNull] IDbRegion otherRegion);

    uint NumChanges();
}

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbRegionInternal : IDbRegion, ICadDbObjectInternal
{
}
