/*
 * Break point modes; Dynamic is explicitly 0, and Static and Static2Point follow as 1 and 2.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum BreakPointType
{
    Dynamic = 0,
    Static,
    Static2Point
}
