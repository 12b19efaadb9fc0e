using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.DatabaseServices;
using Prisarix.CadInterop.Objects.Primitives.GraphicsInterface;
using Prisarix.CadInterop.Objects.Primitives.Runtime;

namespace Prisarix.CadInterop.Objects.Primitives.Backgrounds
{
    [PublicAPI]
    public interface IDbGradientBackground : IDbBackground
    {
        Color ColorTop { get; set; }

        Color ColorMiddle { get; set; }

        Color ColorBottom { get; set; }

        double Horizon { get; set; }

        double Height  { get; set; }

        double Rotation { get; set; }
    }
}
