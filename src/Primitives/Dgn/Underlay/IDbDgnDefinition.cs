using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.DatabaseServices;
using Prisarix.CadInterop.Objects.Primitives.GraphicsInterface;
using Prisarix.CadInterop.Objects.Primitives.Runtime;

namespace Prisarix.CadInterop.Objects.Primitives.Dgn
{
    [PublicAPI]
    public interface IDbDgnDefinition : IDbUnderlayDefinition
    {
        bool UseMasterUnits { get; set; }

        int XrefDepth { get; set; }

        bool ShowRasterRef { get; set; }
    }
}
