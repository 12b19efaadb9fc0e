using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.DatabaseServices;
using Prisarix.CadInterop.Objects.Primitives.Dgn;
using Prisarix.CadInterop.Objects.Primitives.GraphicsInterface;
using Prisarix.CadInterop.Objects.Primitives.Runtime;

namespace Prisarix.CadInterop.Objects.Primitives.Dwf
{
    [PublicAPI]
    public interface IDbDwfDefinition : IDbUnderlayDefinition
    {
        bool IsDwFx { get; }
    }
}
