/*
 * Contract for a custom grip: it reports its point and whether its graphics are viewport specific,
 * and draws itself through either a world draw or a viewport draw context.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.CustomGrip;

[PublicAPI]
public interface ICustomGripData
{
    bool IsViewportSpecificGraphics { get; }

    CadPoint3D GripPoint { get; }

    /// <summary>
    /// cursorPoint is nullable, so an implementation must handle a call with no cursor position;
    /// the grip size is passed in on each call.
    /// </summary>
    void GripWorldDraw(
        [NotNull] IGiWorldDraw giWorldDraw,
        ObjectId entityId,
        GripDrawType drawType,
        [CanBeNull] CadPoint3D? cursorPoint,
        double gripSize);

    void GripViewportDraw(
        [NotNull] IGiViewportDraw giViewportDraw,
        ObjectId entityId,
        GripDrawType drawType,
        [CanBeNull] CadPoint3D? cursorPoint,
        double gripSize);
}
