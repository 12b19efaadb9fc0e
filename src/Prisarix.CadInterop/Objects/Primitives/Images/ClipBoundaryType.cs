/*
 * Clip boundary shapes a raster image reports; zero is Invalid.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Images;

[PublicAPI]
public enum ClipBoundaryType
{
    Invalid = 0,
    Rect = 1,
    Poly = 2,
}
