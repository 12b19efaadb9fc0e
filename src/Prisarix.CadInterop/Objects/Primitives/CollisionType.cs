/*
 * Collision kinds; None is 0 and the default, and Solid is 1.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum CollisionType
{
    None,
    Solid
}
