/*
 * Plot area choices that IDbPlotSettings.PlotType reports, from Display at 0 to Layout at 5.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.PlotSettings;

[PublicAPI]
public enum PlotType
{
    Display = 0,
    Extents = 1,
    Limits = 2,
    View = 3,
    Window = 4,
    Layout = 5,
}
