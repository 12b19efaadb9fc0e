/*
 * Drag phases numbered 0 to 2: start, end and abort.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum EntityDragStatus
{
    DragStart,
    DragEnd,
    DragAbort
}
