/*
 * Flags on a uint base: Underline 4, Strikethrough 8 and Overline 1024, combined with bitwise OR.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

[PublicAPI, Flags]
public enum McTableTextEffects : uint
{
    None = 0,
    Underline = 4,
    Strikethrough = 8,
    Overline = 1024
}
