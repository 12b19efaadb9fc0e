using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.PlotSettings;

/// <summary>
///     Enumerated type for the shaded plot resolution level
/// </summary>
[PublicAPI]
public enum ShadePlotResLevel
{
    Draft = 0,
    Preview = 1,
    Normal = 2,
    Presentation = 3,
    Maximum = 4,
    Custom = 5,
}
