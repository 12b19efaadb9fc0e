/*
 * Vertical fit modes for cell text, from None at 0 to AddRows at 3.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

[PublicAPI]
public enum McTableVerticalFit
{
    None = 0,
    Shrink = 1,
    Expand = 2,
    AddRows = 3
}
