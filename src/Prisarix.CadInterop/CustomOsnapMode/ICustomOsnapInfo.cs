/*
 * Computes the snap points a custom object snap offers for one picked entity, from the pick point,
 * the last point, the selection marker and the view transform.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.CustomOsnapMode;

[PublicAPI]
public interface ICustomOsnapInfo
{
    /// <summary>
    /// Must return an array, never null, so an empty array is the only way to offer no points.
    /// </summary>
    [NotNull]
    CadPoint3D[] GetOsnapPoints(
        CadEnvironment cadEnvironment,
        [NotNull] CadDbEntityBase pickedObject,
        GsMarker gsSelectionMark,
        CadPoint3D pickPoint,
        CadPoint3D lastPoint,
        CadMatrix3D viewXform);
}
