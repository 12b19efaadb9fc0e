/*
 * Color sources numbered implicitly from 0 to 7; the zero default is ByLayer, not None.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum ColorMode
{
    ByLayer,
    ByBlock,
    Own,
    ByACI,
    ByPen,
    Foreground,
    ByDgnIndex,
    None
}
