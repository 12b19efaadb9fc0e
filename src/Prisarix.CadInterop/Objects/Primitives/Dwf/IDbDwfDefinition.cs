/*
 * DWF underlay definition that adds a read-only flag for the DWFx format.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.Dgn;

namespace Prisarix.CadInterop.Objects.Primitives.Dwf
{
    [PublicAPI]
    public interface IDbDwfDefinition : IDbUnderlayDefinition
    {
        bool IsDwFx { get; }
    }
}
