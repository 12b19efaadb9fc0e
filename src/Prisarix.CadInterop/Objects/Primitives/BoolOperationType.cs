/*
 * Boolean operation kinds with implicit values Unite = 0, Intersect = 1 and Subtract = 2.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum BoolOperationType
{
    Unite,
    Intersect,
    Subtract
}
