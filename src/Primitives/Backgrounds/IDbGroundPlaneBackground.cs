using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.DatabaseServices;
using Prisarix.CadInterop.Objects.Primitives.GraphicsInterface;
using Prisarix.CadInterop.Objects.Primitives.Runtime;

namespace Prisarix.CadInterop.Objects.Primitives.Backgrounds
{
    [PublicAPI]
    public interface IDbGroundPlaneBackground : IDbBackground
    {
        Color ColorSkyZenith { get; set; }

        Color ColorSkyHorizon { get; set; }

        Color ColorUndergroundHorizon { get; set; }

        Color ColorUndergroundAzimuth { get; set; }
        
        Color ColorGroundPlaneNear { get; set; }

        Color ColorGroundPlaneFar { get; set; }
    }
}
