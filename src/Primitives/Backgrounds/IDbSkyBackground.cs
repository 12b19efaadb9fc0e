using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.DatabaseServices;
using Prisarix.CadInterop.Objects.Primitives.GraphicsInterface;
using Prisarix.CadInterop.Objects.Primitives.Runtime;

namespace Prisarix.CadInterop.Objects.Primitives.Backgrounds
{
    [PublicAPI]
    public interface IDbSkyBackground : IDbBackground
    {
        ObjectId SunId { get; set; }
    }
}
