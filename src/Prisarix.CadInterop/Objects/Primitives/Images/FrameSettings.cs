/*
 * Frame display choices held by IDbRasterVariables.ImageFrame; zero is Invalid.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Images;

[PublicAPI]
public enum FrameSettings
{
    Invalid = 0,
    Off = 1,
    Above = 2,
    Below = 3,
    OnNoPlot = 4,
}
