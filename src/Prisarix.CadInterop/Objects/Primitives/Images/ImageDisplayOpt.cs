/*
 * Options set by IDbRasterImage.SetDisplayOpt and read by IsSetDisplayOpt; Show is zero.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Images;

[PublicAPI]
public enum ImageDisplayOpt
{
    Show = 0,
    ShowUnAligned = 1,
    Clip = 2,
    Transparent = 3,
}
