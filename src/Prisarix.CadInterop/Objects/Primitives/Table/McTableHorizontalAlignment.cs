/*
 * Horizontal alignment, used per cell and as the table default; Left is zero.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

[PublicAPI]
public enum McTableHorizontalAlignment
{
    Left = 0,
    Center = 1,
    Right = 2
}
