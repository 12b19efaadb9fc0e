using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.PlotSettings;

/// <summary>
///     Enumerated type for the paper units
/// </summary>
[PublicAPI]
public enum PlotPaperUnits
{
    Inches = 0,
    Millimeters = 1,
    Pixels = 2,
}
