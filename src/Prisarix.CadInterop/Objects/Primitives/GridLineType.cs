using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
[Flags]
public enum GridLineType
{
    /// <summary>
    /// Invalid gridline type.
    /// </summary>
    InvalidGridLine = 0,

    /// <summary>
    /// Outer top horizontal gridlines.
    /// </summary>
    HorzTop = 1,

    /// <summary>
    /// Inner horizontal gridlines between rows.
    /// </summary>
    HorzInside = 2,

    /// <summary>
    /// Outer bottom horizontal gridlines.
    /// </summary>
    HorzBottom = 4,

    /// <summary>
    /// Outer left vertical gridlines.
    /// </summary>
    VertLeft = 8,

    /// <summary>
    /// Inner vertical gridlines between columns.
    /// </summary>
    VertInside = 16,

    /// <summary>
    /// Outer right vertical gridlines.
    /// </summary>
    VertRight = 32,
    /// <summary>
    /// The masks are horizontal 7, vertical 56, outer 45 and inner 18; InvalidGridLine is in none
    /// of them.
    /// </summary>
    HorzGridLineTypes = HorzTop | HorzInside | HorzBottom,
    VertGridLineTypes = VertLeft | VertInside | VertRight,
    OuterGridLineTypes = HorzTop | HorzBottom | VertLeft | VertRight,
    InnerGridLineTypes = HorzInside | VertInside,
    /// <summary>
    /// AllGridLineTypes is 63, bits 0 to 5.
    /// </summary>
    AllGridLineTypes = HorzGridLineTypes | VertGridLineTypes
}
