/*
 * Public empty interface that adds nothing to the members of ICadDbObject.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Dgn
{
    [PublicAPI]
    public interface IDbUnderlayDefinition : ICadDbObject
    {
    }
}
