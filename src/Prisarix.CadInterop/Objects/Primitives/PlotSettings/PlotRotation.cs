using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.PlotSettings;

/// <summary>
///     Enumerated type for the rotation of the plot
/// </summary>
[PublicAPI]
public enum PlotRotation
{
    Degrees0 = 0,
    Degrees90 = 1,
    Degrees180 = 2,
    Degrees270 = 3,
}
