/*
 * Properties a detail symbol can report through IsOverriddenProperty; values start at 1.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.DetailSymbol
{
    [PublicAPI]
    public enum OverriddenProperty
    {
        ModelEdge = 1,
        IdentifierPosition = 2
    }
}
