/*
 * Horizontal fit modes for cell text; None at zero is the default value.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

[PublicAPI]
public enum McTableHorizontalFit
{
    None = 0,
    Shrink = 1,
    Wrap = 2,
}
