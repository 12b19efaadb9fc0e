/*
 * Ground-plane background with six read-write colors: two for the sky, two for the underground and
 * two for the ground plane, each pair split by position.
 */
using JetBrains.Annotations;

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
