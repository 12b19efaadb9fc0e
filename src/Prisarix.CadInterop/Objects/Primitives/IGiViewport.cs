/*
 * Declares what drawing code can ask of the viewport it draws into. That includes transforms
 * between model, world and eye space, perspective mapping, pixel density, camera location, target
 * and up vector, viewport ids and corners, clip values, line-type scaling and layer visibility.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IGiViewport
{
    CadMatrix3D GetModelToEyeTransform();

    CadMatrix3D GetEyeToModelTransform();

    CadMatrix3D GetWorldToEyeTransform();

    CadMatrix3D GetEyeToWorldTransform();

    bool IsPerspective();

    /// <summary>
    /// The point is passed by ref, so the caller's variable may be replaced with the mapped point.
    /// A bool is returned as well.
    /// </summary>
    bool DoPerspective(ref CadPoint3D point);

    bool DoInversePerspective(ref CadPoint3D point);

    CadPoint2D GetNumPixelsInUnitSquare(CadPoint3D point, bool usePerspective);

    CadPoint3D GetCameraLocation();

    CadPoint3D GetCameraTarget();

    CadVector3D GetCameraUpVector();

    CadVector3D ViewDirection();

    nuint ViewportId();

    short AcadWindowId();

    void GetViewportDcCorners(out CadPoint2D lowerLeft, out CadPoint2D upperRight);

    /// <summary>
    /// By C# rules, all four out values are assigned on every normal return, whatever bool comes
    /// back.
    /// </summary>
    bool GetFrontAndBackClipValues(out bool clipFront, out bool clipBack, out double front, out double back);

    double LineTypeScaleMultiplier();

    double LineTypeGenerationCriteria();

    bool LayerVisible(ObjectId layerId);
}
