/*
 * Declares a ray curve given by a base point and a unit direction.
 */
namespace Prisarix.CadInterop.Objects.Primitives;

using JetBrains.Annotations;

[PublicAPI]
public interface IDbRay : IDbCurve
{
    CadPoint3D BasePoint { get; set; }

    CadVector3D UnitDir { get; set; }
}
