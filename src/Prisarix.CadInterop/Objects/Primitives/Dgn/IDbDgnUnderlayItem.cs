/*
 * Underlay item with DGN switches for master units and raster reference display.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Dgn
{
    [PublicAPI]
    public interface IDbDgnUnderlayItem : IDbUnderlayItem
    {
        bool UseMasterUnits { get; set; }

        bool ShowRasterRef { get; set; }
    }
}
