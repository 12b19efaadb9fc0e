/*
 * Declares a curve defined by a settable base point and a settable direction vector.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbXline : IDbCurve
{
    CadPoint3D BasePoint { get; set; }

    CadVector3D UnitDir { get; set; }
}
