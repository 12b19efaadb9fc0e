/*
 * DGN underlay definition settings: master units, cross-reference depth and raster reference
 * display.
 */
using JetBrains.Annotations;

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
