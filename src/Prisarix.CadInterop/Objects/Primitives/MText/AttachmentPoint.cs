/*
 * Twenty-four values numbered 0 to 23: nine top, middle and bottom grid positions, three base
 * positions, then Align, Fit and Mid variants, each for base, bottom, middle and top.
 * IDbMText.Attachment uses this type.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.MText;

[PublicAPI]
public enum AttachmentPoint
{
    TopLeft = 0,
    TopCenter = 1,
    TopRight = 2,
    MiddleLeft = 3,
    MiddleCenter = 4,
    MiddleRight = 5,
    BottomLeft = 6,
    BottomCenter = 7,
    BottomRight = 8,
    BaseLeft = 9,
    BaseCenter = 10,
    BaseRight = 11,
    BaseAlign = 12,
    BottomAlign = 13,
    MiddleAlign = 14,
    TopAlign = 15,
    BaseFit = 16,
    BottomFit = 17,
    MiddleFit = 18,
    TopFit = 19,
    BaseMid = 20,
    BottomMid = 21,
    MiddleMid = 22,
    TopMid = 23,
}
