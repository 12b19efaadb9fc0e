/*
 * Grid line style; Single is 0 and the default, and Double is 1.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum GridLineStyle
{
    Single,
    Double
}
