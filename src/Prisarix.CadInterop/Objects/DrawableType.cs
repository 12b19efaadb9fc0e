/*
 * Kinds of drawable, numbered implicitly from Geometry = 0 to SkyBackground = 11; member order
 * fixes each value.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects;

[PublicAPI]
public enum DrawableType
{
    Geometry,
    DistantLight,
    PointLight,
    SpotLight,
    AmbientLight,
    SolidBackground,
    GradientBackground,
    ImageBackground,
    GroundPlaneBackground,
    Viewport,
    WebLight,
    SkyBackground
}
