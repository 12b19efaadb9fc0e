/*
 * Groups three raster settings in one database object: frame mode, quality and user scale units.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Images;

[PublicAPI]
public interface IDbRasterVariables : ICadDbObject
{
    FrameSettings ImageFrame { get; set; }
    ImageQuality ImageQuality { get; set; }
    Units UserScale { get; set; }
}
