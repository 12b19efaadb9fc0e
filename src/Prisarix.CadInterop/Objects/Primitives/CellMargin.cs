using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Bit order is top, left, bottom, right, unlike the clockwise CellEdgeMask, so values must not be
/// cast between them.
/// </summary>
[PublicAPI]
[Flags]
public enum CellMargin
{
    /// <summary>
    /// Top margin.
    /// </summary>
    Top = 1,

    /// <summary>
    /// Left margin.
    /// </summary>
    Left = 2,

    /// <summary>
    /// Bottom margin.
    /// </summary>
    Bottom = 4,

    /// <summary>
    /// Right margin.
    /// </summary>
    Right = 8,

    /// <summary>
    /// Horz spacing margin.
    /// </summary>
    HorzSpacing = 16,

    /// <summary>
    /// Vert spacing margin.
    /// </summary>
    VertSpacing = 32
}
