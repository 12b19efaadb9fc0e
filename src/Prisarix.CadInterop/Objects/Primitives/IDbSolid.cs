/*
 * Declares a solid fill shape with thickness and normal whose corner points are read and written
 * by a short index.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbSolid
{
    double Thickness { get; set; }

    CadVector3D Normal { get; set; }

    CadPoint3D GetPointAt(short idx);

    void SetPointAt(short idx, CadPoint3D point);
}
