/*
 * Vertical alignment, per cell or as the table default; Top is zero.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

[PublicAPI]
public enum McTableVerticalAlignment
{
    Top = 0,
    Center = 1,
    Bottom = 2
}
