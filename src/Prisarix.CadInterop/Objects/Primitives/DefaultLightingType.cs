/*
 * Default lighting setups, numbered 0 to 2 starting from OneDistantLight.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum DefaultLightingType
{
    OneDistantLight,
    TwoDistantLights,
    BackLighting
}
