/*
 * Lists the four states a custom grip can be drawn in; GripWorldDraw and GripViewportDraw each
 * receive one of them.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CustomGrip;

[PublicAPI]
public enum GripDrawType
{
    WarmGrip,
    HoverGrip,
    HotGrip,
    DragImageGrip
}
