/*
 * Left, center and right alignment numbered 0 to 2, with Left as the default value.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.ModelDocViewStyle;

[PublicAPI]
public enum TextAlignment
{
    TextAlignmentLeft = 0,
    TextAlignmentCenter = 1,
    TextAlignmentRight = 2,
}
