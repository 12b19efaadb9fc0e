/*
 * Declares a raster image entity on top of IDbImage that refers to its image definition and its
 * reactor by ObjectId. It adds clipping, brightness, contrast and fade, display options and a
 * pixel-to-model transform. Orientation is set from an origin and two vectors, and it is read back
 * as the same three values.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Images;

[PublicAPI]
public interface IDbRasterImage : IDbImage
{
    ObjectId ImageDefId { get; set; }
    ObjectId ReactorId { get; set; }
    CadVector2D Scale { get; }
    ClipBoundaryType ClipBoundaryType { get; }

    bool IsClipped { get; }

    /// <summary>
    /// Brightness, contrast and fade are typed as char, so each holds a value from 0 to 65535.
    /// </summary>
    char Brightness { get; set; }
    char Contrast { get; set; }
    char Fade { get; set; }
    bool IsClipInverted { get; set; }

    bool SetOrientation(CadPoint3D origin, CadVector3D uCorner, CadVector3D vOnPlane);
    void GetOrientation(out CadPoint3D origin, out CadVector3D u, out CadVector3D v);

    CadVector2D ImageSize(bool getCachedValue = false);

    void SetClipBoundaryToWholeImage(CadVector2D size);
    /// <summary>
    /// Unlike the array ClipBoundary returns, the points argument carries no NotNull mark.
    /// </summary>
    void SetClipBoundary(ClipBoundaryType type, CadPoint2D[] points);
    [NotNull]
    CadPoint2D[] ClipBoundary();

    [NotNull]
    CadPoint3D[] GetVertices();
    CadMatrix3D GetPixelToModelTransform();

    void SetDisplayOpt(ImageDisplayOpt option, bool value);
    bool IsSetDisplayOpt(ImageDisplayOpt option);
}
