/*
 * Quality levels for IDbRasterVariables.ImageQuality; zero is Invalid, not a usable level.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Images;

[PublicAPI]
public enum ImageQuality
{
    Invalid = 0,
    Draft = 1,
    High = 2,
}
