/*
 * Cursor shapes a jig can request, numbered implicitly from NoSpecialCursor = 0 to CrosshairDashed
 * = 13, so member order fixes each value.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Jiging;

[PublicAPI]
public enum JigCursorType
{
    NoSpecialCursor,
    Crosshair,
    RectCursor,
    RubberBand,
    NotRotated,
    TargetBox,
    RotatedCrosshair,
    CrosshairNoRotate,
    Invisible,
    EntitySelect,
    Parallelogram,
    EntitySelectNoPersp,
    PkfirstOrGrips,
    CrosshairDashed
}
